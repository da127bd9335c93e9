/*
 * Repairing the wire turns on _mask and then fades in the tape sprite over 0.1 s on exit.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3RepairWire : UsePanelPartQuestObject
    {
        #region Serialize fields

        [SerializeField]
        private tk2dSprite _tape;
        [SerializeField]
        private GameObject _mask;

        #endregion
        
        #region override methods

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);
            _mask.SetActive(true);
            _tape.ShowFromAlpha(0.1f);
        }

        #endregion
    }
}
