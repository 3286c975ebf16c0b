/*
 * Exposes the serialized map hide state to the popup framework as this container's state.
 */
using PopupFramework;
using UnityEngine;

public class MapHideContainer : AbstractPopupStateContainer {

    [SerializeField]
    private PopupMapHideState _state;

    public override FSMState<PopupWindow, PopupWindow.State> State {
        get {
            return _state;
        }
    }
}
