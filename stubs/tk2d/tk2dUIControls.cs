// Stand-in for 2D Toolkit: UI controls keep their values; a scrollable area places its content by its value and scrolls it on a swipe over its background.
using System;
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
	[SerializeField] private float _value;

	/// <summary>
	/// Only stores the clamped value; 2D Toolkit's bar also moves its bar art.
	/// </summary>
	public float Value { get { return _value; } set { _value = Mathf.Clamp01(value); } }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	[SerializeField] private float _value;
	[SerializeField] private float _contentLength;
	[SerializeField] private float _visibleAreaLength;
	[SerializeField] private GameObject _contentContainer;
	[SerializeField] private tk2dUIItem _backgroundUIItem;
	private bool _swiping;
	private float _lastX;

	public float Value
	{
		get { return _value; }
		set
		{
			_value = Mathf.Clamp01(value);
			if (_contentContainer == null) return;
			Vector3 p = _contentContainer.transform.localPosition;
			_contentContainer.transform.localPosition = new Vector3(-_value * Range, p.y, p.z);
		}
	}

	public float ContentLength { get { return _contentLength; } set { _contentLength = value; } }

	private float Range { get { return Mathf.Max(0f, _contentLength - _visibleAreaLength); } }

	private void OnEnable()
	{
		if (_backgroundUIItem == null) return;
		_backgroundUIItem.OnDown += Down;
		_backgroundUIItem.OnRelease += Up;
	}

	private void OnDisable()
	{
		if (_backgroundUIItem != null)
		{
			_backgroundUIItem.OnDown -= Down;
			_backgroundUIItem.OnRelease -= Up;
		}
		_swiping = false;
	}

	private void Down()
	{
		_swiping = Input.touchCount > 0;
		if (_swiping) _lastX = TouchX();
	}

	private void Up() { _swiping = false; }

	// A swipe moves the content with the finger.
	private void Update()
	{
		// Only the first touch is read and content moves on x only; 2D Toolkit's area also takes
		// the mouse and a vertical axis.
		if (!_swiping || Input.touchCount == 0 || Range <= 0f) return;
		float x = TouchX();
		Value -= (x - _lastX) / Range;
		_lastX = x;
	}

	private float TouchX()
	{
		return tk2dUIManager.Instance.GetUICameraForControl(gameObject).ScreenToWorldPoint(Input.GetTouch(0).position).x;
	}
}

public class tk2dUITextInput : MonoBehaviour
{
	[SerializeField] private string _text = string.Empty;

	public event Action<tk2dUITextInput> OnTextChange;

	public string Text
	{
		get { return _text; }
		set
		{
			if (_text == value) return;
			_text = value;
			if (OnTextChange != null) OnTextChange(this);
		}
	}
}
