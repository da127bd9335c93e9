/*
 * Stops the device screen from dimming or sleeping as soon as this component awakes.
 */
using UnityEngine;

namespace Com
{
  public class KeepScreenActive : MonoBehaviour 
  {
    private void Awake()
    {
      Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
  }
}
