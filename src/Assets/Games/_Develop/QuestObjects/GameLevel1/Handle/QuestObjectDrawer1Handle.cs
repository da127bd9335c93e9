/*
 * Reveals a set of sprites when the handle part is used. ExitState waits a frame and then calls
 * SetAlpha(1, 0.2f) on each sprite, while LoadComplete sets the same target alpha immediately.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Com.Game.Module.Metrica;

namespace Com.Game.Level1
{
    public class QuestObjectDrawer1Handle : UsePanelPartQuestObject
    {
        [SerializeField] List<tk2dSprite> _spritesToShow;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);
            _spritesToShow.ForEach(obj => obj.SetAlpha(1f, 0.2f));
        }

        protected override void LoadComplete()
        {
            // Uses the same target alpha as ExitState but 0f as the second argument, so restored
            // progress shows the sprites as they are after the use.
            _spritesToShow.ForEach(a => a.SetAlpha(1f, 0f));
        }
    }
}
