/*
 * Turns the Escape key, which Android reports for the back button, into the static
 * OnBackButtonClick event. Before raising it, IsProcessed is reset so the first SceneBackButton
 * handler that acts can claim the press and later subscribers skip it.
 */
using Assets.Scripts.Com;
using System;
using UnityEngine;

public class AndroidBackButton : SingletonMonoBehaviour<AndroidBackButton> {

    public static event Action OnBackButtonClick;

    private static bool _isProcessed = false;

    public static bool IsProcessed
    {
        get
        {
            return _isProcessed;
        }

        set
        {
            DebugMessage("Set IsProcessed = " + value);
            _isProcessed = value;
        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            DebugMessage("Back button clicked");

            if (OnBackButtonClick != null)
            {
                DebugMessage("Back button event push");
                IsProcessed = false;
                OnBackButtonClick();
            }
        }
    }

    public static void DebugMessage(string message)
    {
    }
}
