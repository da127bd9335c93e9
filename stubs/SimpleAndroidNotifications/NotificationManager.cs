// Stand-in for Simple Android Notifications: keeps the scheduled notifications (NotificationManager.Scheduled) and cancels them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon { Bell, notifyiconsmall }

	public class ScheduledNotification
	{
		public int Id;
		public TimeSpan Delay;
		public DateTime FireTime;
		public string Title, Message;
		public Color SmallIconColor;
		public NotificationIcon SmallIcon;
	}

	public static class NotificationManager
	{
		public static readonly List<ScheduledNotification> Scheduled = new List<ScheduledNotification>();
		private static int _lastId;

		static NotificationManager() { Engine.WorldReset += delegate { Scheduled.Clear(); }; }

		/// <summary>
		/// Nothing reaches Android: the entry stays in Scheduled after FireTime, where the library
		/// would show the notification.
		/// </summary>
		public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
		{
			Scheduled.Add(new ScheduledNotification { Id = ++_lastId, Delay = delay, FireTime = DateTime.Now + delay, Title = title, Message = message, SmallIconColor = smallIconColor, SmallIcon = smallIcon });
			return _lastId;
		}

		public static void CancelAll() { Scheduled.Clear(); }
	}
}
