/*
 * Quest object that completes on its first action, playing DefaultTap unless the inspector list
 * has an onComplete sound.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Com.Game
{
    public class TapQuestObject : AbstractQuestObject
    {
        protected override void OnAction()
        {
            // Once Complete, the scene object is unhooked, so further taps do not reach this
            // object.
            State = QuestObjectState.Complete;
        }

        protected override List<QuestObjectSound> GetDefaultSounds()
        {
            return new List<QuestObjectSound>()
            {
                new QuestObjectSound(QuestObjectSoundType.onComplete, "DefaultTap"),
            };
        }
    }
}
