/*
 * Plays a random idle line on the level-choice screen after 15 seconds with no touch, no held
 * mouse button and no open popup, then starts counting again.
 */
using System.Collections.Generic;
using Com.ExtensionMethods;
using UnityEngine;

public class MenuChooseLevelController : MonoBehaviour 
{
	private float currentIdleTime;
	private float idleTime = 15;

	private void Update()
	{
		if (Input.touchCount > 0 || Input.GetMouseButton(0) || SingletonMonoBehaviour<PopupManager>.Instance.IsPopupOpened)
		{
			currentIdleTime = 0;
		}
		else
		{
			currentIdleTime += Time.deltaTime;

			if (currentIdleTime >= idleTime)
			{
				// Resetting the counter makes the lines repeat at 15-second intervals while the
				// player stays idle.
				currentIdleTime = 0;

				SoundItemManager.PlayLocalizedSound(new List<string>()
					{
					"Sounds.MenuChooseLevel.Idle_01",
					"Sounds.MenuChooseLevel.Idle_02",
					"Sounds.MenuChooseLevel.Idle_03",
				}.GetRandomItem());
			}
		}
	}
}
