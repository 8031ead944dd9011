using System;
using UnityEngine;

/// <summary>
/// PlayerPrefs for dates and flags, stored under the key as given.
/// </summary>
public static class PlayerPrefsExtended
{
    /// <summary>
    /// Dates are kept with ToBinary, so the local kind survives the round trip.
    /// </summary>
    public static DateTime GetDateTime(string key, DateTime defaultValue)
    {
        if (!PlayerPrefs.HasKey(key)) return defaultValue;
        return DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(key)));
    }

    public static void SetDateTime(string key, DateTime value)
    {
        PlayerPrefs.SetString(key, value.ToBinary().ToString());
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
