// Stand-in for 2D Toolkit: UI controls (progress bar, scrollable area, text input) keep their values.
using System;
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
	[SerializeField] private float _value;

	public float Value { get { return _value; } set { _value = Mathf.Clamp01(value); } }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	[SerializeField] private float _value;
	[SerializeField] private float _contentLength;

	public float Value { get { return _value; } set { _value = Mathf.Clamp01(value); } }
	public float ContentLength { get { return _contentLength; } set { _contentLength = value; } }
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
