/*
 * Hides the gift popup: the window shrinks with a back ease, and after a 0.5 s delay the listed
 * transforms scale from 1 to 0 in x and y, keeping z. When that second tween finishes, the popup's
 * hide-complete callback runs if one is set.
 */
using System;
using System.Collections.Generic;
using PopupFramework;
using UnityEngine;

[Serializable]
public class PopupGiftHideState : PopupDefaultShowState {

    [SerializeField]
    private List<Transform> _toHide;
    [SerializeField]
    private GameObject _popupWindow;

    public override PopupWindow.State StateID {
        get {
            return PopupWindow.State.Hide;
        }
    }

    public override void Enter() {

        LeanTween.scale(_popupWindow, Vector3.zero, 0.2f).setEase(LeanTweenType.easeInBack);
        LeanTween.value(entity.gameObject, 1f, 0f, 0.2f).setEase(LeanTweenType.linear).setDelay(0.5f).setOnUpdate((float scale) => {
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
