/*
 * In ExitState enables every propeller renderer so the propeller appears, and LoadComplete enables
 * them the same way so the end state matches.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2PlacePropeller : UsePanelPartQuestObject
    {
        [SerializeField]
        private System.Collections.Generic.List<Renderer> _propellerSprites;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _propellerSprites.ForEach(a => a.enabled = true);
        }

        protected override void LoadComplete()
        {
            _propellerSprites.ForEach(a => a.enabled = true);
        }
    }
}
