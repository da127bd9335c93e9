/*
 * Runs the reactor's one-time start-up: it sets the light and lamp sprite alphas, fires the
 * leg-shake Animator trigger half a second later, then pulses the light's scale to 1.55 and back
 * every 0.3 s for good.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Com.Device
{
    public class DeviceReactor : BaseDeviceItemAnim
    {
        [SerializeField]
        private GameObject _reactorLight;

        [SerializeField]
        private tk2dSprite _reactorLightSprite;

        [SerializeField]
        private Animator _legShakeAnimator;

        [SerializeField]
        private List<tk2dSprite> _lamps = new List<tk2dSprite>();

        /// <summary>
        /// Must match the trigger parameter name in the leg-shake Animator controller.
        /// </summary>
        private const string AnimatorTrigger = "StartAnim";

        public override void StartAnim()
        {
            StartCoroutine(ReactorAnimation());
        }

        private IEnumerator ReactorAnimation()
        {
            _reactorLightSprite.SetAlpha(0.5f, 1f);
            _lamps.ForEach(a => a.SetAlpha(1, 1f));
            yield return new WaitForSeconds(0.5f);
            _legShakeAnimator.SetTrigger(AnimatorTrigger);
            LeanTween.scale(_reactorLight, new Vector3(1.55f, 1.55f, _reactorLight.transform.localScale.z), 0.3f).setLoopPingPong();
        }
    }
}
