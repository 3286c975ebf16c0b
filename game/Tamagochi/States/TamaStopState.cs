/*
 * Stores the controller and sets both configured move bools on the player animator to false,
 * ending a side move that set either of them. Reverse, when run as a coroutine, mirrors the player
 * horizontally 0.1 s later.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace Tamagochi.States
{
	[System.Serializable]
    public class TamaStopState : AbstractAnimationState
	{
		[SerializeField]
		Animator _playerAnimator;
		[SerializeField]
		GameObject _playerGO;
		[SerializeField]
		string _moveLeftBool;
		[SerializeField]
		string _moveRightBool;

        protected override void Animate (AbstractAnimationController myController)
		{
			_controller = myController;

			_playerAnimator.SetBool (_moveLeftBool, false);
			_playerAnimator.SetBool (_moveRightBool, false);
		}

		IEnumerator Reverse ()
		{
			yield return new WaitForSeconds (0.1f);
			Vector3 newScale = _playerGO.transform.localScale;
			// Negating the x scale mirrors the object; a second run flips it back.
			newScale.x *= -1;
			_playerGO.transform.localScale = newScale;
		}

	}
}
