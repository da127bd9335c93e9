/*
 * Schedules and cancels local notifications through SimpleAndroidNotifications, with the app icon
 * and a gray color.
 */
using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;

namespace Com.Services.PushNotifications.Custom
{
    public sealed class AndroidPushService : IPushService
    {
        public void CreateLocalPush(string title, string body, DateTime fireTime)
        {
            // Times that are now or past are dropped; otherwise the delay is fireTime minus now,
            // e.g. one day for a push set one day ahead.
            if (fireTime.CompareTo(DateTime.Now) <= 0)
                return;

            NotificationManager.SendWithAppIcon(fireTime - DateTime.Now, title, body, Color.gray, NotificationIcon.notifyiconsmall);

            Debug.Log(body);
        }

        public void CancelAllLocalNotifications()
        {
            NotificationManager.CancelAll();
        }
    }
}
