/*
 * Implements the statistics interface on top of GoogleAnalyticsV4. Each call writes its arguments
 * to the Unity log and then sends a hit built with the matching builder. CheckFirstStart uses a
 * PlayerPrefs flag so that the "FirstStart" event is sent only while that flag is unset.
 */
using UnityEngine;

namespace Com.Services.Statistics.Custom
{
    public class GoogleStatisticService : IStatisticController
    {
        /// <summary>
        /// The instance is fetched on every access rather than stored, so each call goes to
        /// whichever instance getInstance returns at that moment.
        /// </summary>
        private GoogleAnalyticsV4 _googleAnalytics
        {
            get { return GoogleAnalyticsV4.getInstance(); }
        }

        private static string FirstStartPrefs = "STATISTIC_FIRST_START";
        
        public void LogEvent(string eventCatagory, string eventAction = "", string eventLabel = "",
                             long eventValue = 0)
        {
            Debug.Log(string.Format("Log statistic event\neventCatagory = {0}\neventAction = {1}\neventLabel = {2}\neventValue = {3}", eventCatagory, eventAction, eventLabel, eventValue));
            _googleAnalytics.LogEvent(new EventHitBuilder()
                .SetEventCategory(eventCatagory)
                .SetEventAction(eventAction)
                .SetEventLabel(eventLabel)
                .SetEventValue(eventValue));
        }
        
        public void LogTransaction(string transactionId, int price, string currencyCode)
        {
            Debug.Log("Log transaction " + transactionId + "\n" + "price = " + price + "\n" + "currencyCode = " + currencyCode);
            // Affiliation is always "InGameStore" and tax and shipping are always zero. Revenue is
            // the integer price exactly as passed in.
            _googleAnalytics.LogTransaction(new TransactionHitBuilder()
                .SetTransactionID(transactionId)
                .SetAffiliation("InGameStore")
                .SetRevenue(price)
                .SetTax(0)
                .SetShipping(0)
                .SetCurrencyCode(currencyCode));
        }
        
        public void LogScreen(string screen)
        {
            Debug.Log("Log screen " + screen);
            _googleAnalytics.LogScreen(screen);
        }

        public void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel)
        {
            // The interval is taken to be in milliseconds, which matches the values
            // GameLevelStatistic sends.
            Debug.LogFormat("Log timing.\ncategory:{0}\ntimingIntervalInMS:{1}\ntimingName:{2}\ntimingLabel:{3}", timingCategory, timingInterval.ToString(), timingName, timingLabel);
            _googleAnalytics.LogTiming(new TimingHitBuilder().
                SetTimingCategory(timingCategory).
                SetTimingInterval(timingInterval).
                SetTimingName(timingName).
                SetTimingLabel(timingLabel));
        }

        public void CheckFirstStart()
        {
            // A missing key reads as 0, which means the first start has not been recorded. The
            // flag is written only after the event has been sent.
            if (PlayerPrefs.GetInt(FirstStartPrefs, 0) == 0)
            {
                LogEvent("FirstStart", "Start");
                PlayerPrefs.SetInt(FirstStartPrefs, 1);
            }
        }
    }    
}
