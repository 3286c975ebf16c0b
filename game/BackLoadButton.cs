/*
 * Routes the back button to a serialized GUI button, as if it were clicked.
 */
using UnityEngine;

public class BackLoadButton : SceneBackButton {

    [SerializeField]
    private AbstractGUIButton _button;

    protected override void BackButtonAction()
    {
        _button.ExternalClick();
    }
}
