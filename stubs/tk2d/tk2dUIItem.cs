// Stand-in for 2D Toolkit: a UI item raises down when touched, click (and its click message to a target) and release when the touch ends, all on SimulateClick; a drag item follows the touch.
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
		Press();
		Release(true);
	}

	internal void Press()
	{
		if (OnDown != null) OnDown();
	}

	internal void Release(bool click)
	{
		if (click && OnClick != null) OnClick();
		if (click && OnClickUIItem != null) OnClickUIItem(this);
		// Only a click message is sent; 2D Toolkit's item also has message names for down, up and
		// release.
		if (click && sendMessageTarget != null && SendMessageOnClickMethodName.Length > 0) sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this);
		if (OnRelease != null) OnRelease();
	}
}

public class tk2dUIDragItem : MonoBehaviour
{
	private tk2dUIItem _item;
	private bool _dragging;
	private Vector3 _offset;

	private void OnEnable()
	{
		_item = GetComponent<tk2dUIItem>();
		if (_item == null) return;
		_item.OnDown += Down;
		_item.OnRelease += Up;
	}

	private void OnDisable()
	{
		if (_item == null) return;
		_item.OnDown -= Down;
		_item.OnRelease -= Up;
		_dragging = false;
	}

	private void Down()
	{
		_dragging = Input.touchCount > 0;
		if (_dragging) _offset = transform.position - TouchPoint();
	}

	private void Up() { _dragging = false; }

	private void Update()
	{
		if (!_dragging || Input.touchCount == 0) return;
		Vector3 p = TouchPoint() + _offset;
		transform.position = new Vector3(p.x, p.y, transform.position.z);
	}

	private Vector3 TouchPoint()
	{
		return tk2dUIManager.Instance.GetUICameraForControl(gameObject).ScreenToWorldPoint(Input.GetTouch(0).position);
	}
}
