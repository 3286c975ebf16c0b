/*
 * Hide state for the level-choose popup that switches the listed objects off at once and reports
 * completion immediately, with no animation; Execute and Exit do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace PopupFramework
{
  [Serializable]
  public class PopupLevelChooseHideState : FSMState<PopupWindow, 
    PopupWindow.State>
  {
    [SerializeField]
    private float _timeBetweenAnimations;

    [SerializeField]
    private List<Transform> _toHide;

    public override PopupWindow.State StateID
    {
      get
      {
        return PopupWindow.State.Hide;
      }
    }

    public override void Enter()
    {
      _toHide.ForEach(a => a.gameObject.SetActive(false));
      CompleteChecker();
    }

    public override void Execute()
    {

    }

    public override void Exit()
    {

    }

    /// <summary>
    /// Invokes the popup's hide callback if one is set; here it runs inside Enter.
    /// </summary>
    private void CompleteChecker()
    {
      if (entity._hideComplete != null)
        entity._hideComplete();
    }
  }
}
