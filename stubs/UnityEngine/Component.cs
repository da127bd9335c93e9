// Stand-in for the Unity engine: components, behaviours and MonoBehaviour (messages by reflection, coroutines, Invoke).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Component : Object
	{
		internal GameObject _go;

		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go.transform; } }
		public override string name { get { return _go.name; } set { _go.name = value; } }
		public string tag { get { return _go.tag; } set { _go.tag = value; } }

		/// <summary>
		/// An undefined tag just gives false here, where Unity reports an error for it.
		/// </summary>
		public bool CompareTag(string tag) { return _go.tag == tag; }
		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return _go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return _go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return _go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { _go.SendMessage(methodName); }
	}

	public partial class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Engine.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && _go != null && _go.activeInHierarchy; } }
	}

	public partial class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _started;
		internal readonly List<Coroutine> _coroutines = new List<Coroutine>();
		internal readonly List<Engine.Invocation> _invokes = new List<Engine.Invocation>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Engine.Call(this, methodName, value == null ? new object[0] : new object[] { value });
			return Engine.StartCoroutine(this, r as IEnumerator, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in _coroutines.ToArray()) if (c._methodName == methodName) c.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in _coroutines.ToArray()) c.Stop();
		}

		public void Invoke(string methodName, float time) { _invokes.Add(new Engine.Invocation(methodName, Time.time + time, -1f)); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { _invokes.Add(new Engine.Invocation(methodName, Time.time + time, repeatRate)); }

		public void CancelInvoke() { _invokes.Clear(); }

		public void CancelInvoke(string methodName) { _invokes.RemoveAll(i => i.Method == methodName); }

		public bool IsInvoking(string methodName) { return _invokes.Exists(i => i.Method == methodName); }
	}

	public partial class YieldInstruction { }

	public sealed partial class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public sealed partial class WaitForEndOfFrame : YieldInstruction { }

	public abstract partial class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed partial class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal string _methodName;
		internal bool _done;
		internal object _waitFor;
		internal float _resumeAt;

		internal void Stop()
		{
			_done = true;
			if (_owner != null) _owner._coroutines.Remove(this);
		}
	}
}
