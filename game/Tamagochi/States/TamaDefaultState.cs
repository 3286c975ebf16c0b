/*
 * Fires the configured trigger on the player animator. With no animator assigned, it uses the
 * Animator on the object tagged Player and keeps it for later calls.
 */
using UnityEngine;

namespace Tamagochi.States
{
	[System.Serializable]
	public class TamaDefaultState : AbstractAnimationState
	{
		[SerializeField]
		Animator _player;

		protected override void Animate (AbstractAnimationController myController)
		{
			if (_player == null)
			{
				_player = GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator> ();
			}

			_player.SetTrigger (AnimationTriggerName);
		}
	}
}
