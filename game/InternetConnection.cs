/*
 * Gates an action on Application.internetReachability: any state other than NotReachable runs
 * onSuccess and nothing else. Without a connection, the optional onFailed runs first. Then the
 * chosen native alert is shown: the transition message by default, the restore-purchases message
 * for restore, and no alert for none.
 */
using System;
using UnityEngine;

/// <summary>
/// Runs an action only when the internet is reachable; otherwise runs the failure action and tells
/// the user the connection is missing.
/// </summary>
public static class InternetConnection
{
    public enum ConnectionLostMessage
    {
        none,
        transition,
        restore
    }

    private static NativeWindowLabels _transitionLost = new NativeWindowLabels("Нет подключения к интернету!",
        "Для перехода необходимо подключение к интернету", new[] { "OK" });
    private static NativeWindowLabels _restoreLost = new NativeWindowLabels("Нет подключения к интернету!",
        "Для восстановления покупок необходимо подключение к интернету", new[] { "OK" });

    public static bool IsInternetExists
    {
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }

    public static void CheckConnection(Action onSuccess, Action onFailed = null,
        ConnectionLostMessage message = ConnectionLostMessage.transition)
    {
        // Reachability only says a network path exists, not that any server answers.
        if (IsInternetExists)
        {
            onSuccess();
            return;
        }

        if (onFailed != null)
            onFailed();

        // With none, onFailed alone handles the loss and the user sees no alert.
        if (message == ConnectionLostMessage.transition)
            _transitionLost.Show();
        else if (message == ConnectionLostMessage.restore)
            _restoreLost.Show();
    }
}
