// Stand-in for 2D Toolkit: a camera sized by its settings (pixels per meter, viewport rect), its anchors and UI camera flag.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class tk2dCamera : MonoBehaviour
{
	[SerializeField] private tk2dCameraSettings _cameraSettings = new tk2dCameraSettings();

	public tk2dCameraSettings CameraSettings { get { return _cameraSettings; } }

	public Rect ScreenExtents
	{
		get
		{
			float w = Screen.width * _cameraSettings.rect.width / _cameraSettings.orthographicPixelsPerMeter;
			float h = Screen.height * _cameraSettings.rect.height / _cameraSettings.orthographicPixelsPerMeter;
			return new Rect(-w / 2f, -h / 2f, w, h);
		}
	}

	private void OnEnable() { Update(); }

	private void Update()
	{
		Camera cam = GetComponent<Camera>();
		cam.orthographic = true;
		cam.rect = _cameraSettings.rect;
		cam.orthographicSize = ScreenExtents.height / 2f;
	}
}

public class tk2dCameraSettings
{
	public float orthographicPixelsPerMeter = 100f;
	public Rect rect = new Rect(0f, 0f, 1f, 1f);
}

/// <summary>
/// Only holds its camera; 2D Toolkit's anchor also moves its object to a screen anchor point.
/// </summary>
public class tk2dCameraAnchor : MonoBehaviour
{
	[SerializeField] private Camera _anchorCamera;

	public Camera AnchorCamera { get { return _anchorCamera; } set { _anchorCamera = value; } }
}

public class tk2dUICamera : MonoBehaviour { }
