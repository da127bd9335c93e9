/*
 * Opening sequence that darkens the room and brings in the flashlight. EnterState records the
 * level start time, blocks scene interaction, hides the helper and sets the lighting to the left.
 * It then runs a timed chain: move the world, fade in the shadow, swap the lamp renderers to off,
 * reveal the flashlight sprites and restore interaction. ExitState sets the shadow add-object to
 * condition 1, turns on the ray and moves the lighting to the right.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Game.Module.Metrica.Level1;

namespace Com.Game.Level1
{
    public class QuestObjectFlashligth : TapQuestObject
    {
        [SerializeField] private AbstractAddObject _shadowObject;
        [SerializeField] private tk2dSprite _shadow;
        [SerializeField] private GameObject _flashlightRay;
        [SerializeField] private Renderer _lampOn;
		[SerializeField] private Renderer _lampOff;		
        [SerializeField] private List<tk2dSprite> _flashlight = new List<tk2dSprite>();
        
        protected override IEnumerator EnterState()
        {
			// CurrentLevelStartedTime is stamped with local time here, so every run of EnterState
			// resets it, including the replay from LoadActive.
			BaseQuestManager.Instance.CurrentLevelStartedTime = System.DateTime.Now;
			
			SetStateSceneObject(false);
            BaseInventoryManager<InventoryManager>.Instance.HidePomogator();
            BaseQuestManager.SetLighting(BaseQuestManager.LightingSide.left);
            // Snapping to 0 first makes the following move to 64 start from 0, whatever position
            // the world held before.
            BaseQuestManager.WorldSetPosition(0);
            BaseQuestManager.WorldSetPosition(64, 5);
            yield return new WaitForSeconds(5f);
            _shadow.SetAlpha(1, 0.2f);
            _lampOn.enabled = false;
            _lampOff.enabled = true;
            yield return new WaitForSeconds(1f);
            BaseQuestManager.WorldSetPosition(38);
            // The shadow first reaches alpha 1 and then settles at 0.9, leaving the room slightly
            // visible.
            _shadow.SetAlpha(0.9f, 1f);
            yield return new WaitForSeconds(2f);
            _flashlight.ForEach(a => a.ShowFromAlpha(1));
            yield return new WaitForSeconds(1f);
            SetStateSceneObject(true);
            ShowRiddle();
        }

        protected override IEnumerator ExitState()
        {
            // Condition 1 begins the shadow add-object's sequence; QuestObjectFlashligthOff later
            // sets it to 2 and then 3 on the same kind of field.
            _shadowObject.SetCondition(1);
            yield return new WaitForSeconds(0);
            _flashlightRay.SetActive(true);
            BaseQuestManager.SetLighting(BaseQuestManager.LightingSide.right);
        }
        
        protected override void LoadActive()
        {
            // Restoring into the active state replays the whole entrance coroutine, so the timing,
            // camera moves and start-time stamp all run again.
            StartCoroutine(EnterState());
        }
    }
}
