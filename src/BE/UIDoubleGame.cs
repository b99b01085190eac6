using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	/// <summary>
	/// The double game: the player picks red (0) or black (1) against a random colour; a right
	/// pick wins the stake again, a wrong one loses it.
	/// </summary>
	public class UIDoubleGame : MonoBehaviour
	{
		public static UIDoubleGame instance;
		public Text textStake;
		float stake;

		void Awake()
		{
			instance = this;
			gameObject.SetActive(false);
		}

		public static void Show(float win)
		{
			instance.stake = win;
			instance.textStake.text = win.ToString("#,##0");
			instance.gameObject.SetActive(true);
		}

		public void OnButtonRed()
		{
			Pick(0);
		}

		public void OnButtonBlack()
		{
			Pick(1);
		}

		void Pick(int colour)
		{
			float delta = Random.Range(0, 2) == colour ? stake : -stake;
			SceneSlotGame.instance.OnDoubleGameEnd(delta);
			gameObject.SetActive(false);
		}
	}
}
