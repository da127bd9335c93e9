// Stand-in for Unity Thread Helper: Dispatcher.Dispatch queues an action that a kept runner object runs on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityThreading;

public class UnityThreadHelper : MonoBehaviour
{
	private static UnityThreadHelper _instance;
	private readonly Dispatcher _dispatcher = new Dispatcher();

	static UnityThreadHelper() { Engine.WorldReset += delegate { if (_instance != null) _instance._dispatcher._queue.Clear(); }; }

	public static Dispatcher Dispatcher
	{
		get
		{
			if (_instance == null)
			{
				GameObject runner = new GameObject("~UnityThreadHelper");
				DontDestroyOnLoad(runner);
				_instance = runner.AddComponent<UnityThreadHelper>();
			}
			return _instance._dispatcher;
		}
	}

	private void Update()
	{
		List<Task> due = new List<Task>(_dispatcher._queue);
		_dispatcher._queue.Clear();
		foreach (Task task in due) task._action();
	}
}

namespace UnityThreading
{
	public class Task
	{
		internal readonly Action _action;
		internal Task(Action action) { _action = action; }
	}

	public class Dispatcher
	{
		internal readonly List<Task> _queue = new List<Task>();

		public Task Dispatch(Action action)
		{
			Task task = new Task(action);
			_queue.Add(task);
			return task;
		}
	}
}
