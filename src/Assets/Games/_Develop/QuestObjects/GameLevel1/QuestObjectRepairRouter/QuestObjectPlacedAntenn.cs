/*
 * Placing the antenna waits a frame, fades the antenna sprite to alpha 1 with a 0.5f second
 * argument and turns off the sparks. LoadComplete sets the alpha with 0f.
 */
using UnityEngine;
using System.Collections;
using Com.Game.Module.Metrica;

namespace Com.Game.Level1
{
    public class QuestObjectPlacedAntenn : UsePanelPartQuestObject
    {
        [SerializeField] private tk2dSprite _antenn;
        [SerializeField] private GameObject _sparks;
        
        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);

            _antenn.SetAlpha(1f, 0.5f);
            _sparks.SetActive(false);
        }

        protected override void LoadComplete()
        {
            _antenn.SetAlpha(1f, 0f);
        }
    }
}
