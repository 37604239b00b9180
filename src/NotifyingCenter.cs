using System;
using UnityEngine;

/// <summary>
/// Local notifications: the daily reminder and the "pot ready" alarm.
/// </summary>
public static class NotifyingCenter
{
    const int DAILY_ID = 1;
    const int GROWING_ID = 2;

    public static void RegisterDaily()
    {
        Device.LocalNotifications.Schedule(DAILY_ID, "Your seeds are waiting", "Come back and draw a line today!", DateTime.Now.AddDays(1));

        PlayerPrefsX.SetBool(ReferenceBook.DAILY_MESSAGE_REGISTERED, true);
    }

    /// <summary>
    /// Each watched ad takes two hours off the twelve-hour stage.
    /// </summary>
    public static void RegisterGrowingSeedAlarm(int adWatchingTimes)
    {
        Device.LocalNotifications.Schedule(GROWING_ID, "Your pot is ready", "Time to water your pot!", DateTime.Now.AddHours(12 - 2 * adWatchingTimes));
    }

    public static void UnRegisterGrowing()
    {
        Device.LocalNotifications.Cancel(GROWING_ID);
    }
}
