/*
 * Finding the wire enables the Renderer on every listed sprite. ExitState does this before its
 * one-frame yield, and LoadComplete repeats it for restored progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Game.Module.Metrica.Level1;

namespace Com.Game.Level1
{
    public class QuestObjectPhoneFindWire : UsePanelPartQuestObject
    {
        [SerializeField] List<tk2dSprite> _sprites;

        protected override IEnumerator ExitState()
        {
            _sprites.ForEach(a => a.GetComponent<Renderer>().enabled = true);
            yield return new WaitForSeconds(0f);
        }

        protected override void LoadComplete()
        {
            _sprites.ForEach(a => a.GetComponent<Renderer>().enabled = true);
        }
    }
}
