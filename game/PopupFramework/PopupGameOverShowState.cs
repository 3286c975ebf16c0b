/*
 * The show state of the game over popup. It binds the camera anchors to the GUI camera, writes the
 * current energy and key counts, then scales the window and the _toShow transforms in on real
 * time.
 */
using System;
using PopupFramework;
using UnityEngine;
using System.Collections.Generic;

namespace PopupFramework
{
    [System.Serializable]
    public class PopupGameOverShowState : PopupDefaultShowState
    {
        private const string GUICameraTag = "GUICamera"; 

        [SerializeField]
		private List<Transform> _toShow;
		
        [SerializeField]
        private tk2dTextMesh _energyValue;

        [SerializeField]
        private tk2dTextMesh _keyValue;

		[SerializeField]
		private GameObject _popupWindow;

		[SerializeField] private List<tk2dCameraAnchor> _anchors;

        public override PopupWindow.State StateID

        {

            get { return PopupWindow.State.Show; }

        }

        public override void Enter()
        {
            // Each anchor looks up the object tagged GUICamera, so such an object with a Camera is
            // required.
            _anchors.ForEach(a => a.AnchorCamera = GameObject.FindGameObjectWithTag(GUICameraTag).GetComponent<Camera>());
			if (_energyValue!=null)
            _energyValue.text = GlobalValues.Energy.ToString();

			if (_keyValue!=null)
            _keyValue.text = GlobalValues.Key.ToString();

			// The _toShow colliders are enabled only when their scale reaches 1, so the buttons
			// can't be pressed mid-animation; each of them needs a Collider.
			LeanTween.value (entity.gameObject, 0f, 1f, 0.2f).setEase (LeanTweenType.easeOutBack).setOnUpdate ((float scale) => {
				_toShow.ForEach(a => {
					a.localScale = new Vector3(scale, scale, a.localScale.z);
				});
			}).setOnComplete(() => {
				_toShow.ForEach(a => a.GetComponent<Collider>().enabled = true);
			}).setUseEstimatedTime(true);

			// Both tweens last 0.2 s, and the show callback runs when the window finishes scaling.
			LeanTween.scale(_popupWindow, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBack).setOnComplete(CompleteChecker).setUseEstimatedTime(true);

        }

        public override void Execute ()

        {

        }

        public override void Exit()
        {
        }

		/// <summary>
		/// Overrides the base checker so that it only raises the show callback, and only when one
		/// is set.
		/// </summary>
		protected override void CompleteChecker ()
		{
			if(entity._showComplete!=null)
				entity._showComplete();
		}
    }
}
