// Stand-in for Stan's Assets Mobile Native Pop Ups: records each dialog and message shown (Shown); a test answers it with Answer/Close, which raises OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MNDialogResult { YES, NO }

public class MobileNativeDialog
{
	public static readonly List<MobileNativeDialog> Shown = new List<MobileNativeDialog>();
	public readonly string title, message;

	public event Action<MNDialogResult> OnComplete;

	static MobileNativeDialog() { Engine.WorldReset += delegate { Shown.Clear(); }; }

	public MobileNativeDialog(string title, string message)
	{
		this.title = title;
		this.message = message;
		Shown.Add(this);
		Debug.Log(string.Format("Native dialog: {0} / {1}", title, message));
	}

	public void Answer(MNDialogResult result) { if (OnComplete != null) OnComplete(result); }
}

public class MobileNativeMessage
{
	public static readonly List<MobileNativeMessage> Shown = new List<MobileNativeMessage>();
	public readonly string title, message;

	public event Action OnComplete;

	static MobileNativeMessage() { Engine.WorldReset += delegate { Shown.Clear(); }; }

	public MobileNativeMessage(string title, string message)
	{
		this.title = title;
		this.message = message;
		Shown.Add(this);
		Debug.Log(string.Format("Native message: {0} / {1}", title, message));
	}

	public void Close() { if (OnComplete != null) OnComplete(); }
}
