/*
 * Toggles a light sprite: switching on runs a short flicker before full brightness, and switching
 * off clears the sprite's alpha at once.
 */
using UnityEngine;
using System.Collections;

namespace Com.GameWFF
{
    public class WFF1FlashLight : BrokenWFFItem
    {
        [SerializeField] private tk2dSprite _light;

        bool _isOn;

        protected override void StartAnimation()
        {
            if (!_isOn)
            {
                StartCoroutine(LightOn());
            } else
            {
                _light.SetAlpha(0);
                _isOn = false;
            }
            
        }

        private IEnumerator LightOn()
        {
            // The collider stays off for the full 0.1 + 0.1 + 1 = 1.2 s sequence, so no click can
            // land in the middle of the flicker.
            GetComponent<Collider>().enabled = false;
            _isOn = true;

            _light.SetAlpha(0.1f, 0.3f);
            yield return new WaitForSeconds(0.1f);
            _light.SetAlpha(0.1f, 0);
            yield return new WaitForSeconds(0.1f);
            _light.ShowFromAlpha(1f);
            yield return new WaitForSeconds(1f);
            GetComponent<Collider>().enabled = true;
        }
    }
}
