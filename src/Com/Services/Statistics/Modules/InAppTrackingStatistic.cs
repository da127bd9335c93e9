/*
 * Logs a statistics event for each successful in-app purchase while this component is enabled.
 */
using UnityEngine;
using Com.Game;
using Store;

namespace Com.Services.Statistics.Modules
{
    public class InAppTrackingStatistic : MonoBehaviour
    {
        [SerializeField]
        private string _eventCategory;
        [SerializeField]
        private string _eventActionPrefix;
        [SerializeField]
        private string _eventLabel;

        void OnEnable()
        {
            InAppController.OnPurchaseSuccesses += OnProductSuccessBuyHandler;
        }

        void OnDisable()
        {
            InAppController.OnPurchaseSuccesses -= OnProductSuccessBuyHandler;
        }

        private void OnProductSuccessBuyHandler(InAppProduct product)
        {
            // The action is the prefix plus the product's ToString text; the value is always 0.
            SingletonMonoBehaviour<StatisticController>.Instance.LogEvent(_eventCategory, _eventActionPrefix + product.ToString(), _eventLabel, 0);
        }
    }
}
