// Stand-in for 2D Toolkit: a UI item raises its down, click and release events (and its click message to a target) when clicked or tapped.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnClick;
	public event Action OnRelease;
	public event Action<tk2dUIItem> OnClickUIItem;
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = string.Empty;

	private void OnEnable() { tk2dUIManager.EnsureRunner(); }

	public void SimulateClick()
	{
		if (OnDown != null) OnDown();
		if (OnClick != null) OnClick();
		if (OnClickUIItem != null) OnClickUIItem(this);
		if (sendMessageTarget != null && SendMessageOnClickMethodName.Length > 0) sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this);
		if (OnRelease != null) OnRelease();
	}
}

public class tk2dUIBaseItemControl : MonoBehaviour { }

public class tk2dUIDragItem : tk2dUIBaseItemControl { }
