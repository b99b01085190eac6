using UnityEngine.UI;
using System.Collections.Generic;

namespace BE
{
	/// <summary>
	/// A number kept within min..max and shown, with its format, in every Text added to it.
	/// ChangeTo and ChangeDelta set the target; Update brings the shown value to it.
	/// </summary>
	public class BENumber
	{
		public enum IncType { VALUE }

		string format;
		float min;
		float max;
		float current;
		float target;
		List<Text> texts = new List<Text>();

		public BENumber(IncType _type, string _format, float _min, float _max, float _value)
		{
			format = _format;
			min = _min;
			max = _max;
			ChangeTo(_value);
			current = target;
		}

		public void AddUIText(Text text)
		{
			texts.Add(text);
			text.text = current.ToString(format);
		}

		public void ChangeTo(float value)
		{
			target = System.Math.Clamp(value, min, max);
		}

		public void ChangeDelta(float delta)
		{
			ChangeTo(target + delta);
		}

		public float Target()
		{
			return target;
		}

		public void Update()
		{
			current = target;
			foreach (Text text in texts)
				text.text = current.ToString(format);
		}
	}
}
