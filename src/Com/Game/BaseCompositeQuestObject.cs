/*
 * Quest object built from other quest objects: it never hooks a scene object, and on completion it
 * activates each object in its unlock list that is still Unactive.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.Game
{
    public class BaseCompositeQuestObject : AbstractQuestObject
    {
        [SerializeField] private List<AbstractQuestObject> _unlockOnComplete = new List<AbstractQuestObject>();

        protected override void LoadObjectState()
        {
            // Praise is switched off on every load, whatever the inspector says.
            IsPraiseShow = false;
            LoadCompositeQuestObject();
        }

        protected void CompleteCompositeQuestObject()
        {
            // State is set first, so completion notices go out before the unlocked objects
            // activate.
            State = QuestObjectState.Complete;
            _unlockOnComplete.Where(a => a.State == QuestObjectState.Unactive).ToList()
                .ForEach(a => a.State = QuestObjectState.Active);
        }

        protected override void SetStateSceneObject(bool state)
        {
        }

        protected virtual void LoadCompositeQuestObject()
        {
        }
    }
}
