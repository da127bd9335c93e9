/*
 * ExitState rotates the safe lock to -20 on z over 1 second, then triggers the safe's container
 * animation and sets it Active, and after one more second shows the riddle. LoadComplete sets the
 * lock's local rotation to -20 directly.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2CodeToSafe : UsePanelPartQuestObject
    {
        [SerializeField]
        private GameObject _safeLock;
        [SerializeField]
        private ContainerAnimObject _safeAnimObj;

        protected override IEnumerator ExitState()
        {
            LeanTween.rotateZ(_safeLock, -20, 1);
            yield return new WaitForSeconds(1);
            _safeAnimObj.Action();
            _safeAnimObj.State = QuestObjectState.Active;
            yield return new WaitForSeconds(1);
            ShowRiddle();
        }

        protected override void LoadComplete()
        {
            _safeLock.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -20));
        }
    }
}
