/*
 * Shows the gift popup. Each camera anchor is pointed at the object tagged GUICamera, the listed
 * transforms scale from 0 to 1 in x and y, and the window pops in. The popup's show-complete
 * callback runs when the window tween ends. While this state is active, the end of a repair
 * animation hides the popup.
 */
using System;
using System.Collections.Generic;
using PopupFramework;
using Rooms;
using UnityEngine;

[Serializable]
public class PopupGiftShowState : PopupDefaultShowState {

    [SerializeField]
    private List<Transform> _toShow;
    [SerializeField]
    private List<tk2dCameraAnchor> _anchors;
    [SerializeField]
    private GameObject _popupWindow;

    public override PopupWindow.State StateID {
        get {
            return PopupWindow.State.Show;
        }
    }

    public override void Enter() {
        RepairDetailsAnimConroller.OnRepairedAnimEnd += PopupClose;
        var guiCamera = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<Camera>();

        _anchors.ForEach(a => {
            a.AnchorCamera = guiCamera;
        });

        LeanTween.value(entity.gameObject, 0f, 1f, 0.2f).setEase(LeanTweenType.linear).setOnUpdate((float scale) => {
            _toShow.ForEach(a => {
                a.localScale = new Vector3(scale, scale, a.localScale.z);
            });
        });
        LeanTween.scale(_popupWindow, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBack).setOnComplete(CompleteChecker);
    }

    public override void Execute() {

    }

    public override void Exit() {
        // Unsubscribing on exit stops the static event from closing a later popup through this
        // state.
        RepairDetailsAnimConroller.OnRepairedAnimEnd -= PopupClose;
    }

    protected override void CompleteChecker() {
        if(entity._showComplete != null) {
            entity._showComplete();
        }
    }

    private void PopupClose() {
        PopupManager.HidePopup();
    }
}
