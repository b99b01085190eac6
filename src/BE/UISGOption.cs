/*
 * Awake records the instance and hides the panel, which the static Show turns back on.
 */
using UnityEngine;

namespace BE
{
	/// <summary>
	/// The options panel.
	/// </summary>
	public class UISGOption : MonoBehaviour
	{
		public static UISGOption instance;

		void Awake()
		{
			instance = this;
			gameObject.SetActive(false);
		}

		public static void Show()
		{
			instance.gameObject.SetActive(true);
		}
	}
}
