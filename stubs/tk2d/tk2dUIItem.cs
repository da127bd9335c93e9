// Stand-in for 2D Toolkit: a UI item raises its down, click and release events when clicked or tapped.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnClick;
	public event Action OnRelease;
	public event Action<tk2dUIItem> OnClickUIItem;

	private void OnEnable() { tk2dUIManager.EnsureRunner(); }

	public void SimulateClick()
	{
		if (OnDown != null) OnDown();
		if (OnClick != null) OnClick();
		if (OnClickUIItem != null) OnClickUIItem(this);
		if (OnRelease != null) OnRelease();
	}
}

public class tk2dUIBaseItemControl : MonoBehaviour { }

public class tk2dUIDragItem : tk2dUIBaseItemControl { }
