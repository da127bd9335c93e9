// The player: does what Unity's player and the scenes would, then runs the game from its Logo scene.
using System;
using System.IO;
using Com.Logo;
using Com.MainMenu;
using Com.Services.Statistics;
using Map;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main gives Engine a work folder under the system temp path, a builder for the CommonPopupsCamera
/// prefab and one builder each for the Logo and MenuMain scenes. It then loads Logo, calls
/// Engine.Run(20f) and prints the active scene name before and after. Each builder creates
/// GameObjects, adds components and fills their private serialized fields by name through
/// Engine.SetField.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Engine.Reset(Path.Combine(Path.GetTempPath(), "quest-game-example"));
		Engine.RegisterPrefab("GUI/CommonPopupsCamera", PopupsCamera);
		Engine.RegisterScene("Logo", Logo);
		Engine.RegisterScene("MenuMain", MenuMain);

		SceneManager.LoadScene("Logo");
		Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
		Engine.Run(20f);
		// Comparing this with the first print shows whether anything run during Engine.Run changed
		// the active scene.
		Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
		Engine.Quit();
	}

	private static void Logo()
	{
		GameObject logo = new GameObject("Logo");
		LogoInit init = logo.AddComponent<LogoInit>();
		Engine.SetField(init, "_animator", logo.AddComponent<Animator>());
		Engine.SetField(init, "_pixelsAnimator", logo.AddComponent<CytanexPixelsAnimation>());
		GameObject services = new GameObject("Services");
		Engine.SetField(services.AddComponent<StatisticService>(), "componentAnalitycs", services.AddComponent<GoogleAnalyticsV4>());
		services.AddComponent<StatisticController>();
	}

	private static void MenuMain()
	{
		GameObject cameras = new GameObject("Cameras");
		GameObject menu = new GameObject("MainMenu");
		MainMenuAuthorsController authors = menu.AddComponent<MainMenuAuthorsController>();
		Engine.SetField(authors, "_cameras", cameras.transform);
		Engine.SetField(menu.AddComponent<MainMenuController>(), "authors", authors);
	}

	private static GameObject PopupsCamera()
	{
		GameObject camera = new GameObject("CommonPopupsCamera", typeof(Camera), typeof(tk2dCamera));
		GameObject dummy = new GameObject("PopupDummy");
		// PopupDummy sits under the camera's transform, so the returned camera is the root of the
		// whole prefab.
		dummy.transform.SetParent(camera.transform);
		PopupDummy popupDummy = dummy.AddComponent<PopupDummy>();
		Engine.SetField(popupDummy, "_dummySprite", dummy.AddComponent<tk2dSprite>());
		Engine.SetField(popupDummy, "_collider", dummy.AddComponent<BoxCollider>());
		return camera;
	}
}
