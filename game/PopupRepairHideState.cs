/*
 * Hide state of the repair popup. It shrinks the window to zero over 0.5 s with a back-ease. After
 * a 0.5 s delay it scales the x and y of the listed transforms from 1 to 0 over 0.2 s, keeping z.
 * The entity's hide-complete callback runs only after that second tween, about 0.7 s after Enter.
 */
using System.Collections.Generic;
using System;
using PopupFramework;
using UnityEngine;

[Serializable]
public class PopupRepairHideState : PopupDefaultShowState
{
    public override PopupWindow.State StateID
    {
        get { return PopupWindow.State.Hide; }
    }

    [SerializeField] private List<Transform> _toHide;
    [SerializeField] private GameObject _popupWindow;

    public override void Enter()
    {
        LeanTween.scale(_popupWindow, Vector3.zero, 0.5F).setEase(LeanTweenType.easeInBack);
        LeanTween.value(entity.gameObject, 1F, 0F, 0.2F).setEase(LeanTweenType.linear).setDelay(0.5F).setOnUpdate(scale =>
         {
             _toHide.ForEach(a => a.localScale = new Vector3(scale, scale, a.localScale.z));
         }).setOnComplete(CompleteChecker);
    }

    public override void Execute()
    {
    }

    public override void Exit()
    {
    }

    protected override void CompleteChecker()
    {
        if (entity._hideComplete != null)
            entity._hideComplete();
    }
}
