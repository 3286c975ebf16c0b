/*
 * Hands the inspector-assigned repair-popup hide state to the popup framework as its state-machine
 * state.
 */
using PopupFramework;
using UnityEngine;

public class RepairWindowHideContainer : AbstractPopupStateContainer
{
    [SerializeField] private PopupRepairHideState _state;
    public override FSMState<PopupWindow, PopupWindow.State> State
    {
        get { return _state; }
    }
}
