// Stand-in for Stan's Assets Mobile Native Pop Ups: writes each dialog and message shown to the console and records the messages (Shown); no one answers them here, so OnComplete is never raised.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MNDialogResult { YES, NO }

public class MobileNativeDialog
{
	public event Action<MNDialogResult> OnComplete;

	public MobileNativeDialog(string title, string message)
	{
		Debug.Log(string.Format("Native dialog: {0} / {1}", title, message));
	}
}

public class MobileNativeMessage
{
	public static readonly List<MobileNativeMessage> Shown = new List<MobileNativeMessage>();

	public event Action OnComplete;

	static MobileNativeMessage() { Engine.WorldReset += delegate { Shown.Clear(); }; }

	public MobileNativeMessage(string title, string message)
	{
		Shown.Add(this);
		Debug.Log(string.Format("Native message: {0} / {1}", title, message));
	}
}
