/*
 * Tap object whose OnAction override has an empty body, so the override adds no action of its own.
 * It keeps an inspector-edited list that pairs quest objects with label strings.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Ui.Popup;
using Com.Game.Module.Metrica.Level1;
using UnityEngine;

namespace Com.Game.Level1
{
    public class QuestObjectPhoneState: TapQuestObject
    {
        [SerializeField] private List<ReportLabel> _labels = new List<ReportLabel>();
        
        protected override void OnAction()
        {
            
        }

        private void ClearGoal()
        {
            BaseQuestManager.ClearGiud();
        }

        /// <summary>
        /// [Serializable] lets Unity show and save the ReportLabel entries in _labels.
        /// </summary>
        [Serializable]
        private struct ReportLabel
        {
            public AbstractQuestObject QuestObject;
            public string QuestLabel;
        }
    }
}
