/*
 * Hides the map popup: the window is deactivated at once, then the listed transforms scale from 1
 * to 0 in x and y over 0.2 s, keeping z. When that tween ends, the popup's hide-complete callback
 * runs if one is set.
 */
using System;
using System.Collections.Generic;
using PopupFramework;
using UnityEngine;

[Serializable]
public class PopupMapHideState : PopupDefaultShowState {

    [SerializeField]
    private List<Transform> _toHide;

    [SerializeField]
    private GameObject _popupWindow;
    [SerializeField]
    private Transform _hideWp;

    public override PopupWindow.State StateID
    {
        get {
            return PopupWindow.State.Hide;
        }
    }

    public override void Enter() {
        _popupWindow.SetActive(false);

        LeanTween.value(entity.gameObject, 1f, 0f, 0.2f).setEase(LeanTweenType.linear).setOnUpdate((float scale) => {
            _toHide.ForEach(a => {
                a.localScale = new Vector3(scale, scale, a.localScale.z);
            });
        }).setOnComplete(CompleteChecker);
    }

    public override void Execute() {

    }

    public override void Exit() {

    }

    protected override void CompleteChecker() {
        if(entity._hideComplete != null) {
            entity._hideComplete();
        }
    }
}
