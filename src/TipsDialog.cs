/*
 * The dialog keeps no message of its own. Each press reads ShooterUIManager's current message, so
 * the dialog acts on whichever state is current at that moment.
 */
using UnityEngine;
using Jalrinor.Cs;

/// <summary>
/// The dialog of the current UI state: its button and its close run the message's callbacks.
/// </summary>
public class TipsDialog : MonoBehaviour
{
	public class Message
	{
		public string header;
		public string title;
		public string text;
		public string button;
		public string icon;
		public System.Action onButton;
		public System.Action onClose;
		public bool cancelButton;

		public Message(string header, string title, string text, string button, string icon, System.Action onButton, System.Action onClose, bool cancelButton)
		{
			this.header = header;
			this.title = title;
			this.text = text;
			this.button = button;
			this.icon = icon;
			this.onButton = onButton;
			this.onClose = onClose;
			this.cancelButton = cancelButton;
		}
	}

	private Message message
	{
		// as gives null when the current message is not a TipsDialog.Message, for example in the
		// empty starting state, where the message is null.
		get { return SingletonScript<ShooterUIManager>.Instance.currentMessage as Message; }
	}

	public void OnButton()
	{
		message.onButton();
	}

	public void OnClose()
	{
		message.onClose();
	}
}
