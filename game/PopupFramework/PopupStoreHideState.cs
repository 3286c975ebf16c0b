  /*
   * Hide state for the store popup: shrinks the listed transforms from full to zero scale over 0.2
   * seconds, then invokes the popup's hide callback.
   */
  using System.Collections.Generic;
using UnityEngine;
using System;

namespace PopupFramework
{
  [Serializable]
  public class PopupStoreHideState : FSMState<PopupWindow, 
    PopupWindow.State>
  {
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
      // Colliders go off first so the shrinking items take no taps; every listed transform needs a
      // Collider.
      _toHide.ForEach(a => a.GetComponent<Collider>().enabled = false);

      LeanTween.value(entity.gameObject, 1f, 0f, 0.2F)
      .setEase(LeanTweenType.easeInCubic)
      .setOnUpdate(scale =>
      {
        // Only x and y scale; z keeps its current value.
        _toHide.ForEach(a => a.localScale = new Vector3(scale, scale, 
          a.localScale.z));
      }).setOnComplete(CompleteChecker);
    }

    public override void Execute()
    {
      
    }

    public override void Exit()
    {
      
    }

    private void CompleteChecker()
    {
      if (entity._hideComplete != null)
        entity._hideComplete();
    }
  }
}
