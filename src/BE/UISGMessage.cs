/*
 * Show fills the texts, keeps the callback and sets SceneSlotGame.uiState to 1. Close hides the
 * dialog and resets uiState to 0 before the callback runs, so a callback that calls Show again
 * leaves the dialog open and uiState at 1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	public enum MsgType { OkCancel }

	/// <summary>
	/// A dialog with a title, a message, OK (answers 0) and Cancel (answers 1).
	/// </summary>
	public class UISGMessage : MonoBehaviour
	{
		public static UISGMessage instance;
		public Text textTitle;
		public Text textMessage;
		System.Action<int> result;

		void Awake()
		{
			instance = this;
			gameObject.SetActive(false);
		}

		public static void Show(string title, string message, MsgType type, System.Action<int> callback)
		{
			instance.textTitle.text = title;
			instance.textMessage.text = message;
			instance.result = callback;
			instance.gameObject.SetActive(true);
			SceneSlotGame.uiState = 1;
		}

		public void OnButtonOk()
		{
			Close(0);
		}

		public void OnButtonCancel()
		{
			Close(1);
		}

		void Close(int value)
		{
			gameObject.SetActive(false);
			SceneSlotGame.uiState = 0;
			result(value);
		}
	}
}
