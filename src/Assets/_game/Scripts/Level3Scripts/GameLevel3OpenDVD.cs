/*
 * Tapping opens the DVD tray: on exit _DVD slides to local x -4.93 over 1 s, which is the position
 * GameLevel3DiskPlaced loads as Active.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3OpenDVD : TapQuestObject
    {
        [SerializeField]
        private GameObject _DVD;
        
        #region override methods

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);
            LeanTween.moveLocalX(_DVD, -4.93f, 1f);
        }

        #endregion
    }
}
