/*
 * On tap, checks two inspector-set lists of label entries for quest objects that are not yet
 * Complete. If the first list has any such entry, or failing that the second, it schedules
 * ClearGoal after 1.5 seconds. Only when every entry in both lists is Complete does this object
 * itself become Complete.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2AquariumState : TapQuestObject
    {
        [System.Serializable]
        private struct ReportLabel
        {
            public AbstractQuestObject QuestObject;
            public string QuestLabel;
        }
        [SerializeField]
        private List<ReportLabel> _labels = new List<ReportLabel>();
        [SerializeField]
        private List<ReportLabel> _labels2 = new List<ReportLabel>();
        
        protected override void OnAction()
        {
            List<ReportLabel> failedLabels = _labels.Where(a => a.QuestObject.State != QuestObjectState.Complete).ToList();
            // The second list is checked only when every entry of the first is Complete, so the
            // two lists act as ordered stages.
            if(!ShowRandomAllert(failedLabels))
            {
                failedLabels = _labels2.Where(a => a.QuestObject.State != QuestObjectState.Complete).ToList();
                if(!ShowRandomAllert(failedLabels))
                {
                    State = QuestObjectState.Complete;
                }
            }
        }

        private bool ShowRandomAllert(List<ReportLabel> labels)
        {
            if(labels.Count > 0)
            {
                var randIndex = Random.Range(0, labels.Count);
                Invoke("ClearGoal", 1.5f);
                
                return true;
            }
            return false;
        }

        private void ClearGoal()
        {
            BaseQuestManager.ClearGiud();
        }
    }
}
