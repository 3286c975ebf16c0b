/*
 * The hide state of the game over popup. It shrinks the window and the _toHide transforms, then
 * returns to MiniGameAvailabilityButton.LevelToBack unless a reward ad has set IsRewardAdOnEnd.
 */
using PopupFramework;
using System.Collections.Generic;
using UnityEngine;

namespace PopupFramework {

	[System.Serializable]
	public class PopupGameOverHideState : FSMState<PopupWindow, PopupWindow.State> {

		public static bool IsRewardAdOnEnd = false;

		[SerializeField]
		private List<Transform> _toHide;

		[SerializeField]
		private GameObject _popupWindow;

		public override PopupWindow.State StateID

		{

			get { return PopupWindow.State.Hide; }

		}



		public override void Enter()

		{
			// Cleared on entry, so only a value set after the hide starts keeps the player in the
			// scene.
			IsRewardAdOnEnd = false;
			LeanTween.scale(_popupWindow, Vector3.zero, 0.5f).setEase(LeanTweenType.easeInBack).setUseEstimatedTime(true);

			// CompleteChecker is tied to this 0.2 s tween, not to the 0.5 s window shrink;
			// estimated time lets both tweens run while the game is paused.
			LeanTween.value (entity.gameObject, 1f, 0f, 0.2f).setEase (LeanTweenType.linear).setOnUpdate ((float scale) => {
				_toHide.ForEach(a => {
					a.localScale = new Vector3(scale, scale, a.localScale.z);
				});
			}).setOnComplete(CompleteChecker).setUseEstimatedTime (true);
		}



		public override void Execute ()

		{

		}



		public override void Exit()
		{

		}

		private void CompleteChecker () {
			if(!IsRewardAdOnEnd)
				LevelManager.LoadLevel(MiniGameAvailabilityButton.LevelToBack, true);
			// Time is restored whether or not the level changes.
			TimeService.DefaultTime();
			if(entity._hideComplete!=null)
				entity._hideComplete();
		}
	}

}
