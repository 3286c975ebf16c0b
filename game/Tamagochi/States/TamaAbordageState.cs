/*
 * Fires the configured trigger on the player animator and then starts two coroutines on the
 * controller passed in: the base LockRoom and a sword timer. The sword prop appears 0.1 s in and
 * is hidden again at 2.7 s.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace Tamagochi.States
{
	[System.Serializable]
    public class TamaAbordageState : AbstractAnimationState
    {
		[SerializeField]
		Animator _player;
        [SerializeField]
        GameObject _sword;

        protected override void Animate (AbstractAnimationController myController)
		{
			_player.SetTrigger (AnimationTriggerName);
			// The controller is stored before any coroutine starts, because the coroutines run on
			// it.
			_controller = myController;
            _controller.StartCoroutine(LockRoom());
            _controller.StartCoroutine(SwordCoroutine());
        }

        IEnumerator SwordCoroutine()
        {
            yield return new WaitForSeconds(0.1f);
            _sword.SetActive(true);
            yield return new WaitForSeconds(2.6f);
            _sword.SetActive(false);
        }
    }

}
