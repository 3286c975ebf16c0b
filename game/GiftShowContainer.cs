/*
 * Exposes the serialized gift show state to the popup framework as this container's state.
 */
using PopupFramework;
using UnityEngine;

public class GiftShowContainer : AbstractPopupStateContainer {

    [SerializeField]
    private PopupGiftShowState _state;

    public override FSMState<PopupWindow, PopupWindow.State> State {
        get {
            return _state;
        }
    }
}
