using UnityEngine;

/// <summary>
/// Pauses and resumes game time through Time.timeScale. Time paused under a popup comes back when
/// the popup is hidden.
/// </summary>
public static class TimeService
{
    public static bool IsPaused { get; private set; }

    static TimeService()
    {
        PopupManager.OnPopupHide += _ =>
        {
            if (IsPaused) DefaultTime();
        };
    }

    public static void PauseGame()
    {
        Time.timeScale = 0f;
        IsPaused = true;
    }

    public static void DefaultTime()
    {
        Time.timeScale = 1f;
        IsPaused = false;
    }
}
