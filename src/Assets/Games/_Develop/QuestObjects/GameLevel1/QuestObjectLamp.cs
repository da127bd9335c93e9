/*
 * Lamp pick-up. Entering its state disables scene objects, moves the world to position 8, waits 3
 * seconds, changes the lamp circuit sprite's alpha, shows the riddle and re-enables scene objects.
 */
using UnityEngine;
using System.Collections;
using Com.Game.Module.Metrica.Level1;

namespace Com.Game.Level1
{
    public class QuestObjectLamp : PickUpObject
    {
        [SerializeField] private tk2dSprite _lampCircuit;
        
        protected override IEnumerator EnterState()
        {
            SetStateSceneObject(false);
            BaseQuestManager.WorldSetPosition(8f, 2f);
            yield return new WaitForSeconds(3f);
            _lampCircuit.SetAlpha(0.2f, 1f);
            ShowRiddle();
            SetStateSceneObject(true);
        }

        /// <summary>
        /// Exit shows the Pomogator with 0.2 and turns scroll state off.
        /// </summary>
        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            BaseInventoryManager<InventoryManager>.Instance.ShowPomogator(0.2f);
            BaseQuestManager.SetScrollState(false);
        }

        /// <summary>
        /// Loading an active state skips the timed enter sequence. It sets the circuit alpha
        /// directly, hides the Pomogator, turns scrolling off and jumps to position 8 without the
        /// second argument used in EnterState.
        /// </summary>
        protected override void LoadActive()
        {
            _lampCircuit.SetAlpha(1f, 0f);
            BaseInventoryManager<InventoryManager>.Instance.HidePomogator();
            BaseQuestManager.SetScrollState(false);
            BaseQuestManager.WorldSetPosition(8f);
        }
    }
}
