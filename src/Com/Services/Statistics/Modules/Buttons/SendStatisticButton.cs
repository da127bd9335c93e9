/*
 * A button that sends one statistics event, with its category, action, label and value all set in
 * the Inspector, each time it is tapped.
 */
using UnityEngine;

namespace Com.Services.Statistics.Modules.Buttons
{
    public class SendStatisticButton : AbstractButton
    {
        [SerializeField]
        private string CategoryName;
        [SerializeField]
        private string EventAction;
        [SerializeField]
        private string EventLabel;
        [SerializeField]
        private int EventValue;

        protected override void ButtonAction()
        {
            SingletonMonoBehaviour<StatisticController>.Instance.LogEvent(CategoryName, EventAction, EventLabel, EventValue);
        }
    }
}
