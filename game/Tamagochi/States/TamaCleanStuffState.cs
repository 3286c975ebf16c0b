/*
 * Fires the player trigger and runs a timed sequence on the controller passed in. It locks room
 * movement, shows the broom, moves the room left for a while, then hides the broom and unlocks.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Rooms;

namespace Tamagochi.States
{
	[System.Serializable]
	public class TamaCleanStuffState : AbstractAnimationState
	{
		[SerializeField]
		Animator _player;
		[SerializeField]
		GameObject _broom;

		protected override void Animate (AbstractAnimationController myController)
		{
			_controller = myController;

			_player.SetTrigger (AnimationTriggerName);
			_controller.StartCoroutine (MoveRoom ());
		}

		IEnumerator MoveRoom()
		{

			// Sequence from the start: lock at 0, broom shown at 0.05 s, leftward room move at
			// 1.167 s, stop at 3.767 s, broom hidden and unlock at 5.6 s.
			RoomMoveController.FixikAnimationState (true);

			yield return new WaitForSeconds (0.05f);
			_broom.SetActive (true);

			yield return new WaitForSeconds (1.117f);
			RoomMoveController.FixikAnimationMove (RoomMoveController.MoveDirection.left, 0.2f);
			yield return new WaitForSeconds (2.6f);

			RoomMoveController.FixikAnimationStop ();

			yield return new WaitForSeconds (1.833f);
			_broom.SetActive (false);

			RoomMoveController.FixikAnimationState (false);

		}
	}
}
