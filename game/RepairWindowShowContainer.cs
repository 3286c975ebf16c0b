/*
 * Hands the inspector-assigned repair-popup show state to the popup framework as its state-machine
 * state.
 */
using PopupFramework;
using UnityEngine;

public class RepairWindowShowContainer : AbstractPopupStateContainer
{
    [SerializeField] private PopupRepairShowState _state;
    public override FSMState<PopupWindow, PopupWindow.State> State
    {
        get { return _state; }
    }
}
