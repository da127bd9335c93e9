/*
 * Implements IPushService with empty bodies; PushController.Create constructs AndroidPushService
 * rather than this type.
 */
using System;

namespace Com.Services.PushNotifications.Custom
{
    public class iOSPushService : IPushService
    {
        public void CreateLocalPush(string title, string body, DateTime fireTime)
        {
        }

        public void CancelAllLocalNotifications()
        {
        }
    }
}
