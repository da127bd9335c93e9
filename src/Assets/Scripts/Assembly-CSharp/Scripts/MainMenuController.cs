/*
 * Plays a random entry line the first time the main menu starts in an app run. Update then plays a
 * random idle line after 15 seconds without a touch, a held mouse button, an open popup or open
 * settings.
 */
using System.Collections.Generic;
using Com.ExtensionMethods;
using Com.MenuChooseLevel;
using Map;
using UnityEngine;

namespace Com.MainMenu
{
	public class MainMenuController : MonoBehaviour 
	{
		[SerializeField] private MainMenuAuthorsController authors;

		private static bool firstEntry = true;

		private float currentIdleTime;
		private float idleTime = 15;

		private void Start()
		{
			// Resets the shared scroll position, so the next visit to the level choice starts on
			// position 1.
			MenuChooseLevelScroll.CachedPos = 1;

			if (firstEntry)
			{
				firstEntry = false;

				SoundItemManager.PlayLocalizedSound(new List<string>()
				{
					"Sounds.MainMenu.Entry_01",
					"Sounds.MainMenu.Entry_02",
					"Sounds.MainMenu.Entry_03",
					"Sounds.MainMenu.Entry_04",

				}.GetRandomItem());
			}
		}

		private void Update()
		{
			// Any of these conditions resets the counter each frame, so 15 seconds of
			// uninterrupted idleness are needed.
			if (Input.touchCount > 0 || Input.GetMouseButton(0) || SingletonMonoBehaviour<PopupManager>.Instance.IsPopupOpened || authors.isSettingsOpened)
			{
				currentIdleTime = 0;
			}
			else
			{
				currentIdleTime += Time.deltaTime;

				if (currentIdleTime >= idleTime)
				{
					// The counter restarts after a line plays, so idle lines repeat every 15
					// seconds while the player stays idle.
					currentIdleTime = 0;

					SoundItemManager.PlayLocalizedSound(new List<string>()
						{
						"Sounds.MainMenu.Idle_01",
						"Sounds.MainMenu.Idle_02",
						"Sounds.MainMenu.Idle_03",
					}.GetRandomItem());
				}
			}
		}
	}
}
