using UnityEngine;

/// <summary>
/// Game analytics. The analytics service is outside the game, so events are written to the log.
/// </summary>
public static class StatisticController
{
    private const string FirstStartPrefs = "STATISTIC_FIRST_START";

    /// <summary>
    /// Logs the first-start event once per install; the flag is kept in PlayerPrefs.
    /// </summary>
    public static void CheckFirstStart()
    {
        if (PlayerPrefs.GetInt(FirstStartPrefs, 0) == 0)
        {
            PlayerPrefs.SetInt(FirstStartPrefs, 1);
            LogEvent("APP", "first_start", string.Empty, 0L);
        }
    }

    public static void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log(string.Format("Statistic: {0} / {1} / {2} / {3}", category, action, label, value));
    }
}
