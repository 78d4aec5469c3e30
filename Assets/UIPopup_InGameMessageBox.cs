using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message over the game, with an OK and a cancel answer.
/// </summary>
public class UIPopup_InGameMessageBox : UIPopup
{
	[SerializeField]
	private Text text_Message;

	private Action okCallback;

	private Action cancelCallback;

	public string Message
	{
		get { return this.text_Message.text; }
	}

	public void OpenMessage(string message, Action okCallback, Action cancelCallback)
	{
		this.text_Message.text = message;
		this.okCallback = okCallback;
		this.cancelCallback = cancelCallback;
	}

	public void OnOk()
	{
		this.Hide();
		this.okCallback?.Invoke();
	}

	public void OnCancel()
	{
		this.Hide();
		this.cancelCallback?.Invoke();
	}
}
