/*
 * Schedules local notifications through SimpleAndroidNotifications. SetNotification first cancels
 * everything pending. If notifications are on, it adds a bulb gift reminder three days out and,
 * until game_completed is stored, a weekly Saturday 18:55 reminder plus one for the next 18:55.
 * GetNotificationCallbackData stores the Data of the callback that NotificationManager reports, or
 * null when there is none.
 */
using System.Collections.Generic;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using System;

public static class NotificationController
{
    public static string notificationCallbackData;
    public static void GetNotificationCallbackData()
    {
        NotificationCallback _callback = NotificationManager.GetNotificationCallback();

        if (_callback != null)
        {
            notificationCallbackData = _callback.Data;
        }
        else
            notificationCallbackData = null;
    }

    public static void Init()
    {
        RegisterForNotifications();
    }

    /// <summary>
    /// Returns 18:55 tomorrow, or 18:55 the day after when called on a Thursday, so a Thursday call
    /// yields Saturday 18:55.
    /// </summary>
    private static DateTime GetNextNotificationTime()
    {
        DateTime _today = DateTime.Today;
        DateTime _notificationTime;

        int _numOfDaysToAdd = 1;

        if (DateTime.Now.DayOfWeek == DayOfWeek.Thursday)
        {
            _notificationTime = _today.AddDays(_numOfDaysToAdd + 1);
            _notificationTime = _notificationTime.AddHours(18);
            _notificationTime = _notificationTime.AddMinutes(55);
        }
        else
        {
            _notificationTime = _today.AddDays(_numOfDaysToAdd);
            _notificationTime = _notificationTime.AddHours(18);
            _notificationTime = _notificationTime.AddMinutes(55);
        }

        return _notificationTime;
    }

    public static void CancelAllNotifications()
    {
        NotificationManager.CancelAll();
    }

    private static void RegisterForNotifications()
    {
    }

    public static void SetNotification()
    {
        // Cancelling first keeps repeated calls from stacking duplicates, and with notifications
        // off nothing stays scheduled.
        CancelAllNotifications();

        if (!SettingsPanel.IsNotificationsOn)
            return;

        SetBulbGiftNotification();

        // Players who have finished the game get only the bulb reminder.
        if (!PlayerPrefs.HasKey("game_completed"))
        {
            SetRepeatNotification();

            SetNextDayNotification();
        }
    }

    /// <summary>
    /// Fires first at the next Saturday 18:55 and then repeats every 7 days, using the remote
    /// notification text.
    /// </summary>
    private static void SetRepeatNotification()
    {
        TimeSpan _notificationTime = GetClosestSaturday() - DateTime.Now;

        string _text = RemoteConfigController.GetNotificationText();

        NotificationParams _notificationParams = new NotificationParams
        {
            Id = NotificationIdHandler.GetNotificationId(),
            Delay = _notificationTime,
            Title = "Brain Test",
            Message = _text,
            Ticker = _text,
            Sound = true,
            Vibrate = true,
            Vibration = new int[3] { 500, 500, 500 },
            Light = true,
            LightOnMs = 1000,
            LightOffMs = 1000,
            LightColor = Color.magenta,
            SmallIcon = NotificationIcon.Brain,
            SmallIconColor = new Color32(232, 78, 46, 255),
            LargeIcon = "app_icon",
            ExecuteMode = NotificationExecuteMode.Exact,
            Repeat = true,
            CallbackData = "saturday_notification",
            RepeatInterval = TimeSpan.FromDays(7)
        };

        NotificationManager.SendCustom(_notificationParams);
    }

    public static void SetBulbGiftNotification()
    {
        // Only these languages get the bulb reminder. Strings.Language.HI is not listed, so for HI
        // the method returns early.
        List<Strings.Language> _langsToSupport = new List<Strings.Language>();
        _langsToSupport.Add(Strings.Language.EN);
        _langsToSupport.Add(Strings.Language.TR);
        _langsToSupport.Add(Strings.Language.ES);
        _langsToSupport.Add(Strings.Language.PT);
        _langsToSupport.Add(Strings.Language.DE);
        _langsToSupport.Add(Strings.Language.FR);
        _langsToSupport.Add(Strings.Language.IT);
        _langsToSupport.Add(Strings.Language.RU);
        _langsToSupport.Add(Strings.Language.CNS);
        _langsToSupport.Add(Strings.Language.VN);
        _langsToSupport.Add(Strings.Language.CNT);
        _langsToSupport.Add(Strings.Language.KR);
        _langsToSupport.Add(Strings.Language.PL);
        _langsToSupport.Add(Strings.Language.JP);
        _langsToSupport.Add(Strings.Language.TH);
        _langsToSupport.Add(Strings.Language.IN);
        _langsToSupport.Add(Strings.Language.MS);
        _langsToSupport.Add(Strings.Language.AR);
        _langsToSupport.Add(Strings.Language.CZ);
        if (!_langsToSupport.Contains(Strings.curLang))
            return;

        // No new reminder is scheduled while a bulb gift is flagged as waiting to be opened.
        if (GameManager.instance.isNotificationBulbGiftWaitingToBeOpen)
            return;

        // Before completion, the title has lastUnlockedLevel formatted into it; after completion,
        // both title and text switch to the completed keys.
        string _title = PlayerPrefs.HasKey("game_completed") ? Strings.cur["bulb_notification_title_completed"] : string.Format(Strings.cur["bulb_notification_title_normal"], GameManager.instance.lastUnlockedLevel);
        string _message = PlayerPrefs.HasKey("game_completed") ? Strings.cur["bulb_notification_text_completed"] : Strings.cur["bulb_notification_text_normal"];
        TimeSpan _notificationTime = TimeSpan.FromDays(3);
        // Stores the moment the notification is due, now plus 3 days, under give_bulb_gift_at.
        PlayerPrefsExtended.SetDateTime("give_bulb_gift_at", DateTime.Now + _notificationTime);

        NotificationParams _notificationParams = new NotificationParams
        {
            Id = NotificationIdHandler.GetNotificationId(),
            Delay = _notificationTime,
            Title = _title,
            Message = _message,
            Ticker = _message,
            Sound = true,
            Vibrate = true,
            Light = true,
            SmallIcon = NotificationIcon.Brain,
            SmallIconColor = new Color32(232, 78, 46, 255),
            LargeIcon = "app_icon",
            ExecuteMode = NotificationExecuteMode.ExactAndAllowWhileIdle,
            CallbackData = "bulb_notification"
        };
        NotificationManager.SendCustom(_notificationParams);
    }

    private static void SetNextDayNotification()
    {
        Debug.Log("SetNextDayNotification");
        // The delay is always positive, since the target is at least tomorrow at 18:55.
        TimeSpan _notificationTime = GetNextNotificationTime() - DateTime.Now;

        string _text = RemoteConfigController.GetNotificationText();

        NotificationManager.SendWithAppIcon(_notificationTime, "Brain Test", _text, new Color32(232, 78, 46, 255), NotificationIcon.Brain, false, "next_day_notification");
    }

    private static DateTime GetClosestSaturday()
    {
        // Called on a Wednesday at noon, the loop walks to Saturday and returns Saturday 18:55.
        // Called on a Saturday at 10:00, it returns that day's 18:55, 8 hours 55 minutes away.
        DateTime _today = DateTime.Today;

        // From 18:55 on the search starts tomorrow, so a Saturday evening call targets the next
        // week and the delay is never negative.
        if (DateTime.Now >= _today.AddHours(18).AddMinutes(55))
        {
            _today = _today.AddDays(1);
        }

        while (_today.DayOfWeek != DayOfWeek.Saturday)
        {
            _today = _today.AddDays(1);
        }

        DateTime _notificationTime = _today.AddHours(18);
        _notificationTime = _notificationTime.AddMinutes(55);

        return _notificationTime;
    }
}
