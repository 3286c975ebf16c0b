/*
 * Exposes the serialized map show state to the popup framework as this container's state.
 */
using PopupFramework;
using UnityEngine;

public class MapShowContainer : AbstractPopupStateContainer {

    [SerializeField]
    private PopupMapShowState _state;

    public override FSMState<PopupWindow, PopupWindow.State> State {
        get {
            return _state;
        }
    }
}
