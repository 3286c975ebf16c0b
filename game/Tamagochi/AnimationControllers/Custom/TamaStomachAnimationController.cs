/*
 * Registers each configured default state by ClickID and, on Animate, sets the current state and
 * reports through the ref flag whether it is cancelable. Non-cancelable states hand their total
 * time to the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Tamagochi.States;

namespace Tamagochi.AnimationControllers.Custom
{
	[System.Serializable]
	public class TamaStomachAnimationController : AbstractAnimationController
	{
        [SerializeField]
        List<TamaDefaultState> _defaultStates;

		protected override void Init ()
		{
			_statesDictionary = new Dictionary<int, AbstractAnimationState> ();

			foreach (TamaDefaultState st in _defaultStates)
			{
				_statesDictionary.Add (st.ClickID, st);
			}
		}

		public override void Animate(ref bool MainCanAnimateState, ChangeCanAnimateByTime callback)
		{
			// Init runs lazily on the first Animate, since the dictionary stays null until then.
			if (_statesDictionary == null)
			{
				Init ();
			}

			UpdateAnimationNumber ();
			SetStateFromDictionary ();
			// _currentState is read right after SetStateFromDictionary, so that call must come
			// first.
			MainCanAnimateState = _currentState.IsCancelable;

			if (!MainCanAnimateState)
			{
				callback (_currentState.TotalAnimationTime);
			}
		}
	}
}
