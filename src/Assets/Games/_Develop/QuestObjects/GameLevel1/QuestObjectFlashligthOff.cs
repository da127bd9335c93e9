/*
 * Second flashlight step, which reverses the dark room. EnterState sets the shadow add-object to
 * condition 2, switches the lamp renderers back to on and sets the shadow alpha to 0. In 0.1 s
 * steps it then turns on the flashlight light, turns off the mask and shows the riddle. ExitState
 * moves to condition 3, returns the lighting to the left, turns the light off and calls ClearGiud.
 */
using UnityEngine;
using System.Collections;

namespace Com.Game.Level1
{
    public class QuestObjectFlashligthOff : TapQuestObject
    {
        [SerializeField] private AbstractAddObject _shadowObject;
        [SerializeField] private tk2dSprite _shadow;
        
        [SerializeField] private Renderer _lampOn;
		[SerializeField] private Renderer _lampOff;		
        [SerializeField] private GameObject _flashlightMask;
        [SerializeField] private GameObject _flashlightLight;
        
        
        protected override IEnumerator EnterState()
        {
            // Continues the condition sequence that QuestObjectFlashligth started at 1; ExitState
            // below advances it to 3.
            _shadowObject.SetCondition(2);
            _lampOn.enabled = true;
            _lampOff.enabled = false;
            _shadow.SetAlpha(0, 0.2f);
            // The light is turned on before the mask is removed, one 0.1 s step apart; the riddle
            // follows 0.8 s later.
            yield return new WaitForSeconds(0.1f);
            _flashlightLight.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            _flashlightMask.SetActive(false);
            yield return new WaitForSeconds(0.8f);
            ShowRiddle();
        }

        protected override IEnumerator ExitState()
        {
            _shadowObject.SetCondition(3);
            yield return new WaitForSeconds(0);
            BaseQuestManager.SetLighting(BaseQuestManager.LightingSide.left);
            _flashlightLight.SetActive(false);
            BaseQuestManager.ClearGiud();
        }
    }
}
