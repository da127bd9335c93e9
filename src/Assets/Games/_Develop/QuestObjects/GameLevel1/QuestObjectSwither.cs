/*
 * Tap quest object. Entering its state shows the riddle after one second. Exiting sets the shadow
 * object's condition to 2, switches the lamp renderers from off to on and changes the shadow
 * sprite's alpha. After further short waits it activates the flashlight light and then hides the
 * flashlight mask.
 */
using UnityEngine;
using System.Collections;
using Com.Game.Module.Metrica.Level1;

namespace Com.Game.Level1
{
    public class QuestObjectSwither : TapQuestObject
    {
        [SerializeField] private AbstractAddObject _shadowObject;
        [SerializeField] private tk2dSprite _shadow;
        [SerializeField] private Renderer _lampOn;
		[SerializeField] private Renderer _lampOff;
        [SerializeField] private GameObject _flashlightMask;
        [SerializeField] private GameObject _flashlightLight;
		
		protected override IEnumerator EnterState() {
            yield return new WaitForSeconds(1f);
            ShowRiddle();
        }

        protected override IEnumerator ExitState()
        {
            _shadowObject.SetCondition(2);
            yield return new WaitForSeconds(0f);
            _lampOn.enabled = true;
            _lampOff.enabled = false;
            _shadow.SetAlpha(0, 0.2f);
            // The two 0.1-second waits make the light appear before the mask is disabled.
            yield return new WaitForSeconds(0.1f);
            _flashlightLight.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            _flashlightMask.SetActive(false);
        }

        /// <summary>
        /// Loading an active state shows the riddle at once, without EnterState's one-second delay.
        /// </summary>
        protected override void LoadActive()
        {
            ShowRiddle();
        }
    }
}
