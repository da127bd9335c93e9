// Stand-in for DOTween: tweens Transforms and getter/setter values over Time.deltaTime, driven by one kept runner.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		internal T2 endValue;
	}

	internal class DOTweenComponent : MonoBehaviour
	{
		private void Update()
		{
			if (this != DOTween.runner) return;
			foreach (Tween t in DOTween.tweens.ToArray())
			{
				if (!t.active) continue;
				UnityEngine.Object o = t.target as UnityEngine.Object;
				if (t.target != null && o == null) t.Kill();
				else if (t.Tick(Time.deltaTime)) t.Kill(true);
			}
		}
	}
}

namespace DG.Tweening.Plugins.Options
{
	public struct VectorOptions { }
	public struct ColorOptions { }
	public struct FloatOptions { }
	public struct PathOptions { }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
	public class Path
	{
		internal Vector3[] wps;
		internal bool catmullRom, closed;
	}
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// Only five of DOTween's eases exist in this stub.
	/// </summary>
	public enum Ease { Linear, InQuad, OutQuad, InBack, OutBack }
	public enum PathType { Linear, CatmullRom }
	public enum PathMode { Ignore, Full3D }

	public abstract class Tween
	{
		internal object target;
		internal float duration, delay, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal bool active = true;
		internal Func<Action<float>> init;
		private Action<float> _apply;

		internal bool Tick(float dt)
		{
			if (delay > 0f) { delay -= dt; return false; }
			elapsed += dt;
			if (elapsed >= duration) return true;
			Apply(elapsed / duration);
			return false;
		}

		internal void Apply(float p)
		{
			if (_apply == null) _apply = init();
			const float s = 1.70158f;
			float u = p - 1f;
			switch (ease)
			{
				case Ease.InQuad: p = p * p; break;
				case Ease.OutQuad: p = p * (2f - p); break;
				case Ease.InBack: p = p * p * ((s + 1f) * p - s); break;
				case Ease.OutBack: p = u * u * ((s + 1f) * u + s) + 1f; break;
			}
			_apply(p);
		}
	}

	public abstract class Tweener : Tween { }

	public class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();
		internal static DOTweenComponent runner;

		static DOTween() { Engine.WorldReset += () => tweens.Clear(); }

		internal static T Add<T>(T t, object target, float duration, Func<Action<float>> init) where T : Tween
		{
			if (runner == null)
			{
				GameObject go = new GameObject("~DOTween");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenComponent>();
			}
			t.target = target;
			t.duration = duration;
			t.init = init;
			tweens.Add(t);
			return t;
		}

		public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return Add(new TweenerCore<Color, Color, ColorOptions>(), null, duration, () =>
			{
				Color a = getter();
				return r => setter(Color.Lerp(a, endValue, r));
			});
		}

		public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Add(new TweenerCore<float, float, FloatOptions>(), null, duration, () =>
			{
				float a = getter();
				return r => setter(a + (endValue - a) * r);
			});
		}
	}

	public static class ShortcutExtensions
	{
		private static TweenerCore<Vector3, Vector3, VectorOptions> To(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end)
		{
			return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(), target, duration, () =>
			{
				Vector3 a = get(), b = end(a);
				return r => set(a + (b - a) * r);
			});
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return To(target, duration, () => target.localScale, v => target.localScale = v, a => endValue);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return To(target, duration, () => target.localPosition, v => target.localPosition = v, a => endValue);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return To(target, duration, () => target.localPosition, v => target.localPosition = v, a => new Vector3(a.x, endValue, a.z));
		}

		/// <summary>
		/// pathMode and resolution are ignored in this stub. DOTween uses pathMode to orient the
		/// target along the path and resolution to sample CatmullRom curves.
		/// </summary>
		public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
		{
			TweenerCore<Vector3, Path, PathOptions> t = new TweenerCore<Vector3, Path, PathOptions>();
			t.endValue = new Path { wps = path, catmullRom = pathType == PathType.CatmullRom };
			return DOTween.Add(t, target, duration, () =>
			{
				List<Vector3> l = new List<Vector3>(t.endValue.wps);
				l.Insert(0, target.position);
				if (t.endValue.closed) l.Add(l[0]);
				Vector3[] p = l.ToArray();
				return r => target.position = PathPoint(p, t.endValue.catmullRom, r);
			});
		}

		private static Vector3 PathPoint(Vector3[] p, bool catmullRom, float r)
		{
			int n = p.Length - 1;
			float f = Mathf.Clamp01(r) * n;
			int i = Math.Min((int)f, n - 1);
			float u = f - i;
			Vector3 a = p[Math.Max(i - 1, 0)], b = p[i], c = p[i + 1], d = p[Math.Min(i + 2, n)];
			if (!catmullRom) return b + (c - b) * u;
			return (b * 2f + (c - a) * u + (a * 2f - b * 5f + c * 4f - d) * (u * u) + (b * 3f - a - c * 3f + d) * (u * u * u)) * 0.5f;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

		public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, bool closePath)
		{
			t.endValue.closed = closePath;
			return t;
		}
	}

	public static class TweenExtensions
	{
		public static bool IsPlaying(this Tween t) { return t.active; }

		public static void Kill(this Tween t, bool complete = false)
		{
			if (!t.active) return;
			t.active = false;
			DOTween.tweens.Remove(t);
			if (!complete) return;
			t.Apply(1f);
			if (t.onComplete != null) t.onComplete();
		}
	}
}
