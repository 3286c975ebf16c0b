/*
 * Show state for level-choice popups. On entering, it shrinks the listed transforms to zero and
 * points each camera anchor at the camera tagged GUICamera. It then tweens their x and y scale
 * from 0 to 1 over 0.2 seconds. When the tween ends, it turns on their colliders and calls the
 * popup's show-complete callback.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace PopupFramework
{
    [Serializable]
    public class PopupLevelChooseShowState : PopupDefaultShowState
    {
        private const string GUICameraTag = "GUICamera";

        [SerializeField] private List<Transform> _toShow;

        [SerializeField] private List<tk2dCameraAnchor> _anchors;

        public override PopupWindow.State StateID
        {
            get { return PopupWindow.State.Show; }
        }

        public override void Enter()
        {
            _toShow.ForEach(a => a.localScale = Vector3.zero);
            _anchors.ForEach(a => a.AnchorCamera = GameObject.FindGameObjectWithTag(GUICameraTag).GetComponent<Camera>());
            // setUseEstimatedTime runs the tween on real time, so the popup still opens while
            // Time.timeScale is zero or tiny.
            LeanTween.value(entity.gameObject, 0f, 1f, 0.2f)
            .setEase(LeanTweenType.easeOutCubic)
            .setOnUpdate((scale) => {
                _toShow.ForEach(a => {
                    a.localScale = new Vector3(scale, scale, a.localScale.z);
                });
            })
            .setOnComplete(() => {
                // Each listed transform must carry a Collider, and colliders come on only once the
                // scale has reached 1.
                _toShow.ForEach(a => a.GetComponent<Collider>().enabled = true);
                CompleteChecker();
            })
            .setUseEstimatedTime(true);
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
            {
                entity._showComplete();
            }
        }
    }
}
