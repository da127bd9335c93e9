/*
 * Shows smoke while this step is in progress: EnterState and LoadActive turn _smoke on, and
 * ExitState turns it off.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2RepairFan : UsePanelPartQuestObject
    {
        [SerializeField]
        private GameObject _smoke;

        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(0);
            _smoke.SetActive(true);
        }

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _smoke.SetActive(false);
        }

        protected override void LoadActive()
        {
            _smoke.SetActive(true);
        }
    }
}
