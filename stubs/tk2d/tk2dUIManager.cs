// Stand-in for 2D Toolkit: finds the UI camera of a control and turns each tap into a click on the UI item under it; a drag item is held from touch to release.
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
	private tk2dUIDragItem _held;

	private void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			if (t.phase == TouchPhase.Began) Click(t.position);
			else if (i == 0 && _held != null) Drag(t);
		}
		if (Input.touchCount == 0 && Input.GetMouseButtonDown(0)) Click(Input.mousePosition);
	}

	private void Click(Vector2 screenPos)
	{
		tk2dUIItem item = tk2dUIManager.ItemAt(screenPos);
		if (item == null) return;
		tk2dUIDragItem drag = item.GetComponent<tk2dUIDragItem>();
		if (drag == null || !drag.enabled)
		{
			item.SimulateClick();
			return;
		}
		_held = drag;
		drag.Hold(screenPos);
		item.Press();
	}

	private void Drag(Touch t)
	{
		_held.Follow(t.position);
		if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled) return;
		tk2dUIItem item = _held.GetComponent<tk2dUIItem>();
		_held = null;
		item.Release();
	}
}
