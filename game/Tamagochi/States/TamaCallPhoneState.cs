/*
 * Fires the player trigger, starts the base LockRoom coroutine on the controller passed in, and
 * shows the phone prop for 8 s.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace Tamagochi.States
{
	[System.Serializable]
	public class TamaCallPhoneState : AbstractAnimationState
	{
		[SerializeField]
		Animator _player;
		[SerializeField]
		Animator _vert;
		[SerializeField]
		GameObject _phone;

		protected override void Animate (AbstractAnimationController myController)
		{
			_player.SetTrigger (AnimationTriggerName);
			_controller = myController;
			_controller.StartCoroutine (LockRoom ());
			_controller.StartCoroutine (DisablePhoneCoroutine ());
		}

		IEnumerator DisablePhoneCoroutine()
		{
			// The phone appears at once and is hidden after a fixed 8 s, independent of the
			// animation's own length.
			_phone.SetActive (true);
			yield return new WaitForSeconds (8f);
			_phone.SetActive (false);
		}
	}

}
