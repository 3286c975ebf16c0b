/*
 * Shows the map popup: each camera anchor is pointed at the camera on the object tagged GUICamera,
 * then the listed transforms scale from 0 to 1 in x and y over 0.2 s, keeping z. When that tween
 * ends, the popup's show-complete callback runs if one is set.
 */
using System;
using System.Collections.Generic;
using PopupFramework;
using UnityEngine;

[Serializable]
public class PopupMapShowState : PopupDefaultShowState {

    [SerializeField]
    private List<Transform> _toShow;
    [SerializeField]
    private List<tk2dCameraAnchor> _anchors;
    [SerializeField]
    private GameObject _popupWindow;
    [SerializeField]
    private Transform _showWp;

    public override PopupWindow.State StateID
    {
        get {
            return PopupWindow.State.Show;
        }
    }

    public override void Enter() {
       // The camera is looked up on each entry, so the anchors follow the GUI camera of the
       // current scene.
       var guiCamera = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<Camera>();
        _anchors.ForEach(a => {
            a.AnchorCamera = guiCamera;
        });
        LeanTween.value(entity.gameObject, 0f, 1f, 0.2f).setEase(LeanTweenType.linear).setOnUpdate((float scale) => {
            _toShow.ForEach(a => {
                a.localScale = new Vector3(scale, scale, a.localScale.z);
            });
        }).setOnComplete(CompleteChecker);
    }

    public override void Execute() {

    }

    public override void Exit() {

    }

    protected override void CompleteChecker() {
        if(entity._showComplete != null) {
            entity._showComplete();
        }
    }
}
