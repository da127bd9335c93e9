/*
 * Composite that, on becoming Active, activates its start objects that are still Unactive, and
 * completes once every object in its completion list has reported complete. Each CompleteObject
 * call removes the reporter, so the list shrinks as work finishes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.Game
{
    public class QuestGroup : BaseCompositeQuestObject
    {
        [SerializeField] private List<AbstractQuestObject> _objectsToActiveOnStart = new List<AbstractQuestObject>();
        [SerializeField] private List<AbstractQuestObject> _objectsForComplete = new List<AbstractQuestObject>();

        protected override void LoadCompositeQuestObject()
        {
            // On load, members already Complete are dropped; if none remain, or the list was empty
            // from the start, the group completes at once.
            if (_state != QuestObjectState.Complete)
            {
                if (_objectsForComplete.Count > 0)
                {
                    _objectsForComplete.RemoveAll(a => a.State == QuestObjectState.Complete);
                    if (_objectsForComplete.Count == 0)
                    {
                        CompleteCompositeQuestObject();
                    }
                }
                else
                {
                    CompleteCompositeQuestObject();
                }
            }
        }

        protected override IEnumerator EnterState()
        {
            // Members that are already Active or Complete are left alone.
            _objectsToActiveOnStart.Where(a => a.State == QuestObjectState.Unactive).ToList()
                .ForEach(a => a.State = QuestObjectState.Active);
            yield return new WaitForSeconds(0f);
        }

        public override void CompleteObject(AbstractQuestObject questObject)
        {
            // A report from an object that is not listed leaves the count unchanged.
            _objectsForComplete.Remove(questObject);
            if (_objectsForComplete.Count == 0)
            {
                CompleteCompositeQuestObject();
            }
        }
    }
}
