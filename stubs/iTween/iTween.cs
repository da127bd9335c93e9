// Stand-in for iTween: shakes a GameObject's rotation over Time.deltaTime from a component added to it, as iTween does.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop }

	private Vector3 _amount, _start;
	private float _time = 1f, _passed;
	private LoopType _loopType;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	private static float Get(Hashtable args, string key, float defaultValue)
	{
		return args.Contains(key) ? System.Convert.ToSingle(args[key]) : defaultValue;
	}

	public static void ShakeRotation(GameObject target, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		// Only x, y, z, time and looptype are read; iTween also takes keys such as amount, delay
		// and oncomplete, which this stub ignores.
		t._amount = new Vector3(Get(args, "x", 0f), Get(args, "y", 0f), Get(args, "z", 0f));
		t._time = Get(args, "time", 1f);
		if (args.Contains("looptype")) t._loopType = (LoopType)args["looptype"];
		t._start = target.transform.localEulerAngles;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
		{
			t.enabled = false;
			Destroy(t);
		}
	}

	private void Update()
	{
		_passed += Time.deltaTime;
		float k = 1f - Mathf.Clamp01(_passed / _time);
		transform.localEulerAngles = _start + new Vector3(Random.Range(-_amount.x, _amount.x), Random.Range(-_amount.y, _amount.y), Random.Range(-_amount.z, _amount.z)) * k;
		if (_passed < _time) return;
		if (_loopType == LoopType.none) Destroy(this);
		else _passed = 0f;
	}
}
