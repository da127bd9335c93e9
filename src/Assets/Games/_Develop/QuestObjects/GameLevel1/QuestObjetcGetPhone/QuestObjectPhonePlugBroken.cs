/*
 * Repairing the plug waits a frame and then sets the repaired-plug sprite to alpha 1 with 0.2f as
 * the second argument; LoadComplete uses 0f.
 */
using System.Collections;
using UnityEngine;
using Com.Game.Module.Ui.Popup;
using Com.Game.Module.Metrica.Level1;

namespace Com.Game.Level1
{
    public class QuestObjectPhonePlugBroken : UsePanelPartQuestObject
    {
        [SerializeField] private tk2dSprite _repairedPlugSprite;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);

            _repairedPlugSprite.SetAlpha(1f, 0.2f);
        }

        protected override void LoadComplete()
        {
            _repairedPlugSprite.SetAlpha(1f, 0f);
        }
    }
}
