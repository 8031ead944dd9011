// Replacement for the Simple Android Notifications plug-in: the schedule is kept in memory (a send adds to
// it, CancelAll clears it), and GetNotificationCallback returns the notification that the host says opened
// the app.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Brain }
    public enum NotificationExecuteMode { Exact, ExactAndAllowWhileIdle }

    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public string Ticker;
        public bool Sound = true;
        public bool Vibrate = true;
        public int[] Vibration;
        public bool Light = true;
        public int LightOnMs = 3000;
        public int LightOffMs = 3000;
        public Color LightColor = Color.green;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
        public NotificationExecuteMode ExecuteMode;
        public bool Repeat;
        public TimeSpan RepeatInterval;
        public string CallbackData;
    }

    public static class NotificationIdHandler
    {
        static int last;
        public static int GetNotificationId() => ++last;
    }

    public static class NotificationManager
    {
        /// <summary>The notifications waiting to be shown, as the device would hold them.</summary>
        public static readonly List<NotificationParams> Scheduled = new List<NotificationParams>();
        /// <summary>Set by the host: the notification the player tapped to open the app, or null.</summary>
        public static NotificationCallback OpenedBy;

        public static int SendCustom(NotificationParams p)
        {
            Scheduled.Add(p);
            return p.Id;
        }

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell, bool silent = false, string callbackData = "")
        {
            return SendCustom(new NotificationParams
            {
                Id = NotificationIdHandler.GetNotificationId(), Delay = delay, Title = title, Message = message, Ticker = message,
                Sound = !silent, SmallIcon = smallIcon, SmallIconColor = smallIconColor, LargeIcon = "app_icon", CallbackData = callbackData
            });
        }

        public static void CancelAll() => Scheduled.Clear();

        public static NotificationCallback GetNotificationCallback() => OpenedBy;
    }
}
