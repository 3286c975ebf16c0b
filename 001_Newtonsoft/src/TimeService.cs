using UnityEngine;

/// <summary>
/// Pauses and resumes game time through Time.timeScale.
/// </summary>
public static class TimeService
{
    public static bool IsPaused { get; private set; }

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
