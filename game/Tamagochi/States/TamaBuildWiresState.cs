/*
 * Fires the same trigger on the player and both wire animators, then starts two coroutines on the
 * controller passed in. One locks room movement, pans left and then right, and unlocks. The other
 * makes the camera follow for the same span.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Rooms;

namespace Tamagochi.States
{
	[System.Serializable]
	public class TamaBuildWiresState : AbstractAnimationState
	{
		[SerializeField]
		Animator _player;
		[SerializeField]
		Animator _redWire;
		[SerializeField]
		Animator _blueWire;
        [SerializeField]
        TamaCameraFollower _cam;

		protected override void Animate (AbstractAnimationController myController)
		{
			_controller = myController;
			_player.SetTrigger (AnimationTriggerName);
			_redWire.SetTrigger (AnimationTriggerName);
			_blueWire.SetTrigger (AnimationTriggerName);

            _controller.StartCoroutine(MoveRoom());
            _controller.StartCoroutine(MoveMainCamera());
		}

		IEnumerator MoveRoom()
		{
			// Both coroutines wait one frame first. After that frame the room sequence runs: lock,
			// 0.5 s, move left for 5.5 s, 0.5 s, move right for 3.8 s, 3.1 s, unlock. That totals
			// 13.4 s, matching the camera follow time, so the two values must change together.
			yield return null;

			RoomMoveController.FixikAnimationState (true);

			yield return new WaitForSeconds (0.5f);

			RoomMoveController.FixikAnimationMove (RoomMoveController.MoveDirection.left, 0.05f);

			yield return new WaitForSeconds (5.5f);
			RoomMoveController.FixikAnimationStop ();

			yield return new WaitForSeconds (0.5f);
			RoomMoveController.FixikAnimationMove (RoomMoveController.MoveDirection.right, 0.05f);

			yield return new WaitForSeconds (3.8f);
			RoomMoveController.FixikAnimationStop ();

			yield return new WaitForSeconds (3.1f);

			RoomMoveController.FixikAnimationState (false);
		}

        IEnumerator MoveMainCamera()
        {
            yield return null;
            _cam.SetFollowState (true);

			yield return new WaitForSeconds (13.4f);

            _cam.SetFollowState(false);
        }
    }

}
