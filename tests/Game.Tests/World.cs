// What Unity's player and the scenes do for the tests: a fresh world with a data folder of its own, scenes and prefabs built in code.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public static class World
	{
		// A new world: objects, time, input and registrations cleared; fresh PlayerPrefs and saves; the popups camera registered.
		public static void New()
		{
			// Each world gets a new GUID folder under the temp path, so PlayerPrefs and saves from
			// an earlier test never carry over.
			Engine.Reset(Path.Combine(Path.GetTempPath(), "quest-game-tests", Guid.NewGuid().ToString("N")));
			Engine.RegisterPrefab("GUI/CommonPopupsCamera", PopupsCamera);
		}

		// Registers a scene's builder, loads the scene and runs its first frame.
		public static void Load(string scene, Action build)
		{
			Engine.RegisterScene(scene, build);
			SceneManager.LoadScene(scene);
			// A single frame of 1/30 s, about 0.033 s.
			Engine.Step(1f / 30f);
		}

		public static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

		// A new object with a component whose fields are set as the scene sets them: name, value, name, value...
		public static T Add<T>(string name, params object[] fields) where T : Component
		{
			return Add<T>(new GameObject(name), fields);
		}

		public static T Add<T>(GameObject go, params object[] fields) where T : Component
		{
			T c = go.AddComponent<T>();
			// Fields come in name/value pairs. An odd count makes fields[i + 1] run past the array
			// and throw, and a name that isn't a string fails the cast.
			for (int i = 0; i < fields.Length; i += 2) Engine.SetField(c, (string)fields[i], fields[i + 1]);
			return c;
		}

		public static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform);
			return go;
		}

		// A popup prefab at the path that PopupsConfig names for it: a PopupScreenWindow-like screen with a window to slide.
		public static void RegisterPopup<T>(PopupId id, params object[] fields) where T : AbstractPopupScreen
		{
			Engine.RegisterPrefab("GUI/Popups/" + id, delegate
			{
				GameObject popup = new GameObject(id.ToString());
				GameObject window = new GameObject("Window");
				window.transform.SetParent(popup.transform);
				T screen = popup.AddComponent<T>();
				// Only PopupScreenWindow screens take the window. For other screens it stays a
				// plain child.
				if (screen is PopupScreenWindow) Engine.SetField(screen, "_window", window.transform);
				for (int i = 0; i < fields.Length; i += 2) Engine.SetField(screen, (string)fields[i], fields[i + 1]);
				return popup;
			});
		}

		// The store controller (kept) with a new "connecting to the store" overlay, as the first scene holds it.
		public static GameObject StoreOverlay()
		{
			GameObject overlay = new GameObject("ConnectionToStore");
			overlay.transform.SetParent(Store.InAppController.Instance.transform);
			overlay.SetActive(false);
			Engine.SetField(Store.InAppController.Instance, "_connectionToStore", overlay);
			return overlay;
		}

		public static GameObject PopupsCamera()
		{
			GameObject camera = new GameObject("CommonPopupsCamera", typeof(Camera), typeof(tk2dCamera));
			GameObject dummy = new GameObject("PopupDummy");
			dummy.transform.SetParent(camera.transform);
			// The sprite and collider are added while the arguments are built, so both exist
			// before PopupDummy is added and its fields set.
			Add<PopupDummy>(dummy, "_dummySprite", dummy.AddComponent<tk2dSprite>(), "_collider", dummy.AddComponent<BoxCollider>());
			return camera;
		}

		// What the console (where a speaker would sound) shows while the action runs.
		public static string Output(Action action)
		{
			StringWriter writer = new StringWriter();
			TextWriter old = Console.Out;
			Console.SetOut(writer);
			try
			{
				action();
			}
			finally
			{
				// The console is restored in finally, so an action that throws doesn't leave later
				// output going into this writer.
				Console.SetOut(old);
			}
			return writer.ToString();
		}
	}
}
