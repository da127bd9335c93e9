/*
 * Analytics sink: logs events, transactions, screen views and timings, and runs a first-start
 * check.
 */
namespace Com.Services.Statistics.Custom
{
    public interface IStatisticController
    {
        void LogEvent(string eventCatagory, string eventAction, string eventLabel, long eventValue);
        void LogTransaction(string transactionId, int price, string currencyCode);
        void LogScreen(string screen);
        void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel);
        void CheckFirstStart();
    }
}
