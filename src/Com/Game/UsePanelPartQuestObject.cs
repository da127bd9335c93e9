/*
 * Quest object completed by its scene object's action, with DefaultUsePanelPart as the fallback
 * completion sound.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Com.Game
{
    public class UsePanelPartQuestObject : AbstractQuestObject
    {
        protected override void OnAction()
        {
            // Later actions on a completed object do nothing, so subclasses calling base keep a
            // single completion.
            if (_state != QuestObjectState.Complete)
            {
                State = QuestObjectState.Complete;
            }
        }

        protected override List<QuestObjectSound> GetDefaultSounds()
        {
            return new List<QuestObjectSound>()
            {
                new QuestObjectSound(QuestObjectSoundType.onComplete, "DefaultUsePanelPart")
            };
        }
    }
}
