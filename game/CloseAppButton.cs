/*
 * On back, asks whether to quit the game and exits on Yes.
 */
using UnityEngine;

public class CloseAppButton : SceneBackButton 
{
    /// <summary>
    /// Static, so only one dialog is open at a time across instances; answering No clears it.
    /// </summary>
    private static bool _isShowed = false;
    public static MobileSystemDialog _closeAppDialog = new MobileSystemDialog("Внимание!", "Покинуть игру?{0}", "Да", "Нет");

    protected override void BackButtonAction()
    {
        if (!_isShowed)
        {
            _isShowed = true;
            // The dialog text has a {0} slot, filled here with a space.
            _closeAppDialog.Show(CloseApp, ClosePopup, new[] { " " });
        }
    }

    private void CloseApp()
    {
        Application.Quit();
    }

    private void ClosePopup()
    {
        _isShowed = false;
    }
}
