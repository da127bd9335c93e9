/*
 * Animates a disk going into the DVD unit. On exit the disk fades in, and after 0.2 s the tray
 * slides to local x -2.2 over 1 s. Entering the state marks the linked _completeDvdState object
 * Complete.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3DiskPlaced : UsePanelPartQuestObject
    {
        #region Serialize fields
        
        [SerializeField]
        private GameObject _DVD;
        [SerializeField]
        private tk2dSprite _disk;
        [SerializeField]
        private NotUsePanelPartQuestObject _completeDvdState;

        #endregion
        
        #region override methods

        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(0f);
            _completeDvdState.State = QuestObjectState.Complete;
        }

        protected override IEnumerator ExitState()
        {
            _disk.ShowFromAlpha(0.2f);
            yield return new WaitForSeconds(0.2f);
            LeanTween.moveLocalX(_DVD, -2.2f, 1f);
        }

        protected override void LoadActive()
        {
            // Loading as Active puts the tray at x -4.93, the same open position that
            // GameLevel3OpenDVD tweens it to.
            _DVD.transform.localPosition = new Vector3(-4.93f , _DVD.transform.localPosition.y, _DVD.transform.localPosition.z);
        }

        #endregion
    }
}
