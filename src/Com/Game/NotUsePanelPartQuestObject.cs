/*
 * Does not complete on action; it shows its riddle only while the referenced quest object is not
 * yet Complete.
 */
using DG.Tweening;
using UnityEngine;

namespace Com.Game
{
    public class NotUsePanelPartQuestObject : UsePanelPartQuestObject
    {
        [SerializeField] private AbstractQuestObject _playerBrokenQO;

        protected override void OnAction()
        {
            if (_playerBrokenQO.State != QuestObjectState.Complete)
            {
                ShowRiddle();
            }
        }
    }
}
