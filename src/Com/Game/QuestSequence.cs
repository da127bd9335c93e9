/*
 * Composite that activates its members one at a time. Each CompleteObject call activates the next
 * queued member that is not yet Complete, and when the queue runs out the sequence completes.
 * Members report back through their own completion lists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.Game
{
    public class QuestSequence : BaseCompositeQuestObject
    {
        [SerializeField] private List<AbstractQuestObject> _questObjectSequence = new List<AbstractQuestObject>();
        private Queue<AbstractQuestObject> _questObjectQueue = new Queue<AbstractQuestObject>();

        protected override void LoadCompositeQuestObject()
        {
            if (_state != QuestObjectState.Complete)
            {
                // On load, finished members are dropped and the rest are queued in order; a
                // sequence that is already Complete builds no queue.
                _questObjectSequence = _questObjectSequence.Where(a => a.State != QuestObjectState.Complete).ToList();
                _questObjectQueue = new Queue<AbstractQuestObject>(_questObjectSequence);
            }
        }

        public override void CompleteObject(AbstractQuestObject questObject)
        {
            // Reports are ignored unless the sequence itself is Active.
            if (_state == QuestObjectState.Active)
            {
                if (_questObjectQueue.Count > 0)
                {
                    while (true)
                    {
                        if (_questObjectQueue.Count > 0)
                        {
                            // Trims the list in step with the queue. E.g. queue [A, B, C] with B
                            // Complete: the start dequeues and activates A; A's report skips B and
                            // activates C; C's report finds the queue empty and completes.
                            _questObjectSequence.RemoveAt(0);
                            AbstractQuestObject nextQuestObject = _questObjectQueue.Dequeue();
                            if (nextQuestObject.State != QuestObjectState.Complete)
                            {
                                nextQuestObject.State = QuestObjectState.Active;
                                break;
                            }
                        }
                        else
                        {
                            CompleteCompositeQuestObject();
                            break;
                        }
                    }
                }
                else
                {
                    CompleteCompositeQuestObject();
                }
            }
        }

        protected override void SetStateSceneObject(bool state)
        {
            // Entering Active calls this with true from RefreshPartState or LoadState, so the
            // sequence starts by activating its first member instead of hooking a scene object.
            if (state && _state == QuestObjectState.Active)
            {
                CompleteObject(null);
            }
        }
    }
}
