/*
 * Base for objects that react to the back button. While enabled they listen to the back event and
 * to popup show and hide. A press runs BackButtonAction unless a popup is open or another handler
 * has already claimed it.
 */
using UnityEngine;

public class SceneBackButton : MonoBehaviour
{
    private bool _isEnabled = true;

    private void OnEnable()
    {
        AndroidBackButton.OnBackButtonClick += ButtonPressed;
        PopupManager.OnPopupShow += DisableBackButton;
        PopupManager.OnPopupHide += EnableBackButton;
    }

    private void OnDisable()
    {
        // Unsubscribing here stops disabled or destroyed objects from receiving the static events.
        AndroidBackButton.OnBackButtonClick -= ButtonPressed;
        PopupManager.OnPopupShow -= DisableBackButton;
        PopupManager.OnPopupHide -= EnableBackButton;
    }

    private void EnableBackButton(bool state)
    {
        _isEnabled = true;
    }

    private void DisableBackButton()
    {
        _isEnabled = false;
    }

    private void ButtonPressed()
    {
        if (AndroidBackButton.IsProcessed)
        {
            AndroidBackButton.DebugMessage("BUTTON: return already processed");
            return;
        }

        if (!_isEnabled)
        {
            AndroidBackButton.DebugMessage("BUTTON: return button disabled");
            return;
        }
        // Claiming before the action makes other subscribers to the same press skip it.
        AndroidBackButton.IsProcessed = true;
        BackButtonAction();

        AndroidBackButton.DebugMessage("BUTTON: action");
    }

    protected virtual void BackButtonAction()
    {
    }

}
