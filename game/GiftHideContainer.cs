/*
 * Exposes the serialized gift hide state to the popup framework as this container's state.
 */
using PopupFramework;
using UnityEngine;

public class GiftHideContainer : AbstractPopupStateContainer {

    [SerializeField]
    private PopupGiftHideState _state;

    public override FSMState<PopupWindow, PopupWindow.State> State {
        get {
            return _state;
        }
    }
}
