/*
 * ExitState activates the _auto object after a zero-second yield; LoadComplete activates it
 * directly, giving the same end state.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2PlacedAuto : UsePanelPartQuestObject
    {
        [SerializeField]
        private GameObject _auto;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _auto.SetActive(true);
        }

        protected override void LoadComplete()
        {
            _auto.SetActive(true);
        }
    }
}
