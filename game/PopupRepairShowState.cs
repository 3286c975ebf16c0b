/*
 * Show state of the repair popup. On Enter it subscribes to value changes and to the end of the
 * repaired animation, writes the current energy into the label, and grows the window and the
 * listed transforms over 0.4 s. Exit removes both subscriptions. If the repaired animation ends
 * while the popup is shown, the popup is hidden.
 */
using System.Collections.Generic;
using System;
using PopupFramework;
using UnityEngine;

[Serializable]
public class PopupRepairShowState : PopupDefaultShowState
{
    [SerializeField] private List<Transform> _toShow;
    [SerializeField] private tk2dTextMesh _energyValue;
    [SerializeField] private GameObject _popupWindow;
    public override PopupWindow.State StateID
    {
        get { return PopupWindow.State.Show; }
    }

    public override void Enter()
    {
        GlobalValues.OnValuesChanged += UpdateEnergyValue;
        Rooms.RepairDetailsAnimConroller.OnRepairedAnimEnd += PopupClose;

        UpdateEnergyValue();

        LeanTween.value(entity.gameObject, 0F, 1F, 0.4F).setEase(LeanTweenType.linear).setOnUpdate(scale =>
         {
             _toShow.ForEach(a => a.localScale = new Vector3(scale, scale, a.localScale.z));
         });
        // Both tweens run in parallel for 0.4 s, and only the window tween's completion reports
        // show-complete.
        LeanTween.scale(_popupWindow, Vector3.one, 0.4F).setEase(LeanTweenType.easeOutBack).setOnComplete(CompleteChecker);
    }

    public override void Execute()
    {
    }

    public override void Exit()
    {
        // These must mirror the subscriptions made in Enter. Otherwise each later show adds
        // another handler, and the label keeps updating after the popup hides.
        GlobalValues.OnValuesChanged -= UpdateEnergyValue;
        Rooms.RepairDetailsAnimConroller.OnRepairedAnimEnd -= PopupClose;
    }

    protected override void CompleteChecker()
    {
        if (entity._showComplete != null)
            entity._showComplete();
    }

    private void UpdateEnergyValue()
    {
        _energyValue.text = GlobalValues.Energy.ToString();
    }

    private void PopupClose()
    {
        PopupManager.HidePopup();
    }
}
