// Stand-in for LeanTween: moves, rotates, scales GameObjects and tweens values over Time.deltaTime, driven by one kept runner.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { once, clamp, pingPong, linear, easeInQuad, easeOutQuad, easeInQuart, easeInExpo, easeInBack, easeOutBack, easeOutElastic }

public class LTDescr
{
	internal GameObject target;
	internal Action onComplete;
	internal Action<float> onUpdateFloat;
	internal Action<Color> onUpdateColor;
	internal bool hasFrom;
	internal float from;
	private readonly Func<LTDescr, Action<float>> _init;
	private Action<float> _apply;
	private readonly float _time;
	private float _delay, _passed;
	private int _loopCount;
	private bool _back;
	private LeanTweenType _ease = LeanTweenType.linear, _loopType = LeanTweenType.once;

	internal LTDescr(GameObject target, float time, Func<LTDescr, Action<float>> init) { this.target = target; _time = time; _init = init; }

	public LTDescr setDelay(float delay) { _delay = delay; return this; }
	public LTDescr setEase(LeanTweenType easeType) { _ease = easeType; return this; }
	public LTDescr setFrom(float from) { hasFrom = true; this.from = from; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }
	public LTDescr setOnUpdate(Action<Color> onUpdate) { onUpdateColor = onUpdate; return this; }
	public LTDescr setLoopType(LeanTweenType loopType) { _loopType = loopType; return this; }
	public LTDescr setLoopClamp() { _loopType = LeanTweenType.clamp; return this; }
	public LTDescr setLoopPingPong() { _loopType = LeanTweenType.pingPong; return this; }
	public LTDescr setLoopPingPong(int loops) { _loopType = LeanTweenType.pingPong; _loopCount = loops == -1 ? -1 : loops * 2; return this; }
	public LTDescr setLoopCount(int loopCount) { return setRepeat(loopCount); }

	public LTDescr setRepeat(int repeat)
	{
		_loopCount = repeat;
		if (_loopType == LeanTweenType.once && repeat != 1) _loopType = LeanTweenType.clamp;
		return this;
	}

	internal bool Tick(float dt)
	{
		if (_delay > 0f) { _delay -= dt; return false; }
		if (_apply == null) _apply = _init(this);
		_passed += dt;
		bool end = _passed >= _time;
		float p = end ? 1f : _passed / _time;
		_apply(Ease(_back ? 1f - p : p));
		if (!end) return false;
		if (_loopType == LeanTweenType.once || _loopCount == 1) return true;
		if (_loopCount > 1) _loopCount--;
		if (_loopType == LeanTweenType.pingPong) _back = !_back;
		_passed = 0f;
		return false;
	}

	private float Ease(float t)
	{
		const float s = 1.70158f;
		float u = t - 1f;
		switch (_ease)
		{
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeOutQuad: return t * (2f - t);
			case LeanTweenType.easeInQuart: return t * t * t * t;
			case LeanTweenType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * u);
			case LeanTweenType.easeInBack: return t * t * ((s + 1f) * t - s);
			case LeanTweenType.easeOutBack: return u * u * ((s + 1f) * u + s) + 1f;
			case LeanTweenType.easeOutElastic: return t <= 0f || t >= 1f ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * Math.PI * 2 / 3) + 1);
			default: return t;
		}
	}
}

public class LeanTween : MonoBehaviour
{
	private static readonly List<LTDescr> _tweens = new List<LTDescr>();
	private static LeanTween _runner;

	static LeanTween() { Engine.WorldReset += () => _tweens.Clear(); }

	private void Update()
	{
		if (this != _runner) return;
		foreach (LTDescr d in _tweens.ToArray())
		{
			if (!_tweens.Contains(d)) continue;
			if (d.target == null) _tweens.Remove(d);
			else if (d.Tick(Time.deltaTime))
			{
				_tweens.Remove(d);
				if (d.onComplete != null) d.onComplete();
			}
		}
	}

	private static LTDescr Add(GameObject gameObject, float time, Func<LTDescr, Action<float>> init)
	{
		if (_runner == null)
		{
			GameObject go = new GameObject("~LeanTween");
			DontDestroyOnLoad(go);
			_runner = go.AddComponent<LeanTween>();
		}
		LTDescr d = new LTDescr(gameObject, time, init);
		_tweens.Add(d);
		return d;
	}

	private static float Angle(float from, float to)
	{
		float d = (to - from) % 360f;
		return from + (d > 180f ? d - 360f : d < -180f ? d + 360f : d);
	}

	private static LTDescr Tween(GameObject go, Vector3 to, float time, Func<Transform, Vector3> get, Action<Transform, Vector3> set, bool angles)
	{
		Transform t = go.transform;
		return Add(go, time, d =>
		{
			Vector3 a = get(t), b = angles ? new Vector3(Angle(a.x, to.x), Angle(a.y, to.y), Angle(a.z, to.z)) : to;
			return r => set(t, a + (b - a) * r);
		});
	}

	private static LTDescr Tween(GameObject go, float to, float time, Func<Transform, Vector3> get, Action<Transform, Vector3> set, int axis, bool angle)
	{
		Transform t = go.transform;
		return Add(go, time, d =>
		{
			float a = d.hasFrom ? d.from : get(t)[axis], b = angle ? Angle(a, to) : to;
			return r => { Vector3 v = get(t); v[axis] = a + (b - a) * r; set(t, v); };
		});
	}

	private static LTDescr Around(GameObject go, Vector3 axis, float add, float time, bool local)
	{
		Transform t = go.transform;
		axis = axis.normalized;
		return Add(go, time, d =>
		{
			Quaternion q = local ? t.localRotation : t.rotation;
			return r =>
			{
				double h = add * r * Math.PI / 360;
				float s = (float)Math.Sin(h);
				Quaternion turn = new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
				if (local) t.localRotation = q * turn; else t.rotation = turn * q;
			};
		});
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return Tween(gameObject, to, time, t => t.position, (t, v) => t.position = v, false); }
	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) { return Tween(gameObject, to, time, t => t.localPosition, (t, v) => t.localPosition = v, false); }
	public static LTDescr moveLocalX(GameObject gameObject, float to, float time) { return Tween(gameObject, to, time, t => t.localPosition, (t, v) => t.localPosition = v, 0, false); }
	public static LTDescr moveLocalY(GameObject gameObject, float to, float time) { return Tween(gameObject, to, time, t => t.localPosition, (t, v) => t.localPosition = v, 1, false); }
	public static LTDescr moveY(GameObject gameObject, float to, float time) { return Tween(gameObject, to, time, t => t.position, (t, v) => t.position = v, 1, false); }
	public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return Tween(gameObject, to, time, t => t.localScale, (t, v) => t.localScale = v, false); }
	public static LTDescr rotate(GameObject gameObject, Vector3 to, float time) { return Tween(gameObject, to, time, t => t.eulerAngles, (t, v) => t.eulerAngles = v, true); }
	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time) { return Tween(gameObject, to, time, t => t.localEulerAngles, (t, v) => t.localEulerAngles = v, true); }
	public static LTDescr rotateZ(GameObject gameObject, float to, float time) { return Tween(gameObject, to, time, t => t.localEulerAngles, (t, v) => t.localEulerAngles = v, 2, true); }
	public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time) { return Around(gameObject, axis, add, time, false); }
	public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time) { return Around(gameObject, axis, add, time, true); }

	public static LTDescr moveLocal(GameObject gameObject, Vector3[] to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, time, d => r =>
		{
			int n = to.Length / 4, i = Math.Max(0, Math.Min((int)(r * n), n - 1)) * 4;
			float u = r * n - i / 4, v = 1f - u;
			t.localPosition = to[i] * (v * v * v) + to[i + 2] * (3f * v * v * u) + to[i + 1] * (3f * v * u * u) + to[i + 3] * (u * u * u);
		});
	}

	public static LTDescr value(GameObject gameObject, float from, float to, float time)
	{
		return Add(gameObject, time, d =>
		{
			float a = d.hasFrom ? d.from : from;
			return r => { if (d.onUpdateFloat != null) d.onUpdateFloat(a + (to - a) * r); };
		});
	}

	public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
	{
		return Add(gameObject, time, d => r => { if (d.onUpdateColor != null) d.onUpdateColor(Color.Lerp(from, to, r)); });
	}

	public static void cancel(GameObject gameObject) { cancel(gameObject, false); }

	public static void cancel(GameObject gameObject, bool callOnComplete)
	{
		foreach (LTDescr d in _tweens.FindAll(x => x.target == gameObject))
		{
			_tweens.Remove(d);
			if (callOnComplete && d.onComplete != null) d.onComplete();
		}
	}
}
