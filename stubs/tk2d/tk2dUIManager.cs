// Stand-in for 2D Toolkit: finds the UI camera of a control; a touch presses the UI item under it and releases it when it ends.
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
	private static tk2dUIManager _instance;
	private static tk2dUIRunner _runner;

	public static tk2dUIManager Instance
	{
		get
		{
			if (_instance == null) _instance = FindObjectOfType<tk2dUIManager>();
			if (_instance == null) _instance = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();
			return _instance;
		}
	}

	public Camera GetUICameraForControl(GameObject go)
	{
		foreach (Camera cam in Camera.allCameras)
		{
			if (cam.GetComponent<tk2dUICamera>() != null && (cam.cullingMask & (1 << go.layer)) != 0) return cam;
		}
		return Camera.main;
	}

	internal static void EnsureRunner()
	{
		if (_runner != null) return;
		GameObject go = new GameObject("~tk2dUIRunner");
		DontDestroyOnLoad(go);
		_runner = go.AddComponent<tk2dUIRunner>();
	}

	internal static tk2dUIItem ItemAt(Vector2 screenPos)
	{
		foreach (Camera cam in Camera.allCameras)
		{
			tk2dUICamera uiCam = cam.GetComponent<tk2dUICamera>();
			if (uiCam != null && !uiCam.enabled) continue;
			Ray ray = cam.ScreenPointToRay(screenPos);
			RaycastHit[] hits = Physics.RaycastAll(ray.origin, ray.direction, cam.farClipPlane, cam.cullingMask);
			if (hits.Length == 0) continue;
			RaycastHit nearest = hits[0];
			foreach (RaycastHit hit in hits) if (hit.distance < nearest.distance) nearest = hit;
			tk2dUIItem item = nearest.collider.GetComponent<tk2dUIItem>();
			return item != null && item.enabled ? item : null;
		}
		return null;
	}
}

internal class tk2dUIRunner : MonoBehaviour
{
	private tk2dUIItem _pressed;

	private void Update()
	{
		// Only touch 0 is read and the mouse never is; 2D Toolkit's manager also takes mouse input
		// and more touches.
		if (Input.touchCount == 0) return;
		Touch t = Input.GetTouch(0);
		if (t.phase == TouchPhase.Began)
		{
			_pressed = tk2dUIManager.ItemAt(t.position);
			if (_pressed != null) _pressed.Press();
		}
		else if ((t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) && _pressed != null)
		{
			tk2dUIItem item = _pressed;
			_pressed = null;
			item.Release(t.phase == TouchPhase.Ended && tk2dUIManager.ItemAt(t.position) == item);
		}
	}
}
