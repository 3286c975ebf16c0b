/*
 * Show state for the store popup: starts the listed transforms at zero scale and grows them to
 * full size over 0.2 seconds. It then enables their colliders and invokes the popup's show
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace PopupFramework
{
  [Serializable]
  public class PopupStoreShowState : PopupDefaultShowState
  {
    private const string GUICameraTag = "GUICamera";

    [SerializeField]
    private List<Transform> _toShow;

    [SerializeField]
    private List<tk2dCameraAnchor> _anchors;

    public override PopupWindow.State StateID
    {
      get
      {
        return PopupWindow.State.Show;
      }
    }

    public override void Enter()
    {
      _toShow.ForEach(a => a.localScale = Vector3.zero);
      // Each anchor is pointed at the Camera on the object tagged GUICamera, so such an object
      // must exist when the popup opens.
      _anchors.ForEach(a => a.AnchorCamera = GameObject.FindGameObjectWithTag(GUICameraTag).GetComponent<Camera>());

      LeanTween.value(entity.gameObject, 0f, 1f, 0.2F)
      .setEase(LeanTweenType.easeOutCubic).setOnUpdate(scale =>
      {
        _toShow.ForEach(a => a.localScale = new Vector3(scale, scale, 
          a.localScale.z));
      }).setOnComplete(() =>
      {
        // Colliders turn on only once the growth finishes, so the items take no taps
        // mid-animation.
        _toShow.ForEach(a => a.GetComponent<Collider>().enabled = true);

        CompleteChecker();
      });
    }

    public override void Execute()
    {
      
    }

    public override void Exit()
    {
      
    }

    protected override void CompleteChecker()
    {
      if (entity._showComplete != null)
        entity._showComplete();
    }
  }
}
