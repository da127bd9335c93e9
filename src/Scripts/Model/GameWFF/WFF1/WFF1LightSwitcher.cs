/*
 * Toggles the light: off raises the _lightOff sprite to alpha 0.8 and hides the lamp light
 * renderer, and on reverses both.
 */
using UnityEngine;

namespace Com.GameWFF
{
    public class WFF1LightSwitcher : BrokenWFFItem
    {
        [SerializeField] private tk2dSprite _lightOff;
        [SerializeField] private MeshRenderer _lampLight;

        /// <summary>
        /// Starts true, so the first call turns the light off.
        /// </summary>
        bool _isLightOn = true;


        protected override void StartAnimation()
        {
            if(_isLightOn)
            {
                _lightOff.SetAlpha(0.8f, 0);
                _lampLight.enabled = false;
                _isLightOn = false;
            } else
            {
                _isLightOn = true;
                _lampLight.enabled = true;
                _lightOff.SetAlpha(0, 0);
            }
        }
    }
}
