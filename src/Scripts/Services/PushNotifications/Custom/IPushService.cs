/*
 * Schedules a local notification for a given time, or cancels every scheduled one.
 */
using System;

namespace Com.Services.PushNotifications.Custom
{
    public interface IPushService
    {
        void CreateLocalPush(string title, string body, DateTime fireTime);
        void CancelAllLocalNotifications();
    }
}
