/*
 * Plays an opening voice line chosen by whether an achievement reward is ready, and random idle
 * lines while the player does nothing.
 */
using System.Collections.Generic;
using Com;
using UnityEngine;

public class DeviceSceneController : MonoBehaviour
{
    private float currentIdleTime;
    private float idleTime = 15;
    private void Start()
    {
        if (AchievementDictionary.AnyAchievementReadyToRieceved())
            SoundItemManager.PlayLocalizedSound("Sounds.DeviceScene.OpenWithReward");
        else
            SoundItemManager.PlayLocalizedSound("Sounds.DeviceScene.OpenWithoutReward");
    }

    private void Update()
    {
        // Any input or open popup restarts the count, and the count also restarts after each idle
        // line, so lines repeat every 15 s of idleness.
        if (Input.touchCount > 0 || Input.GetMouseButton(0) || SingletonMonoBehaviour<PopupManager>.Instance.IsPopupOpened)
            currentIdleTime = 0;
        else
        {
            currentIdleTime += Time.deltaTime;
            if (currentIdleTime >= idleTime)
            {
                currentIdleTime = 0;
                SoundItemManager.PlayLocalizedSound(new List<string> { "Sounds.DeviceScene.Idle_01", "Sounds.DeviceScene.Idle_02" }.GetRandomItem());
            }
        }
    }
}
