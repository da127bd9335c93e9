// Stand-in for 2D Toolkit: a UI item raises its down, click and release events when clicked or tapped; a drag item follows the touch that holds it.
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
		Press();
		Release();
	}

	internal void Press()
	{
		if (OnDown != null) OnDown();
	}

	internal void Release()
	{
		if (OnClick != null) OnClick();
		if (OnClickUIItem != null) OnClickUIItem(this);
		if (OnRelease != null) OnRelease();
	}
}

public class tk2dUIBaseItemControl : MonoBehaviour { }

public class tk2dUIDragItem : tk2dUIBaseItemControl
{
	private Vector3 _offset;

	internal void Hold(Vector2 screenPos)
	{
		_offset = transform.position - ToWorld(screenPos);
	}

	internal void Follow(Vector2 screenPos)
	{
		Vector3 p = ToWorld(screenPos) + _offset;
		transform.position = new Vector3(p.x, p.y, transform.position.z);
	}

	private Vector3 ToWorld(Vector2 screenPos)
	{
		return tk2dUIManager.Instance.GetUICameraForControl(gameObject).ScreenToWorldPoint(screenPos);
	}
}
