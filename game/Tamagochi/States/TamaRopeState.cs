/*
 * Fires the player trigger, starts the base LockRoom coroutine on the controller passed in, and
 * shows the rope prop for 8 s.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace Tamagochi.States
{
	[System.Serializable]
    public class TamaRopeState : AbstractAnimationState
    {
		[SerializeField]
		Animator _player;
        [SerializeField]
        GameObject _rope;

        protected override void Animate (AbstractAnimationController myController)
		{
			_player.SetTrigger (AnimationTriggerName);
			_controller = myController;
            _controller.StartCoroutine(LockRoom());
            _controller.StartCoroutine(RopeCoroutine());
        }

        IEnumerator RopeCoroutine()
        {
            // The rope appears at once and is hidden after a fixed 8 s.
            _rope.SetActive(true);
            yield return new WaitForSeconds(8f);
            _rope.SetActive(false);
        }

    }

}
