/*
 * Registers each configured default state under its ClickID. On every Animate it sets the current
 * state, logs the animation number, and reports through the ref flag whether the animation can be
 * interrupted. When it cannot, the callback receives the state's total animation time.
 */
using UnityEngine;
using System.Collections.Generic;
using Tamagochi.States;

namespace Tamagochi.AnimationControllers.Custom
{
	[System.Serializable]
	public class TamaDevicesStomachAnimationController : AbstractAnimationController
	{
        [SerializeField]
        List<TamaDefaultState> _defaultStates;

		protected override void Init ()
		{
			_statesDictionary = new Dictionary<int, AbstractAnimationState> ();

			foreach (TamaDefaultState st in _defaultStates)
			{
				// Dictionary.Add throws on a repeated key, so each state in _defaultStates needs
				// its own ClickID.
				_statesDictionary.Add (st.ClickID, st);
			}
		}

		public override void Animate(ref bool MainCanAnimateState, ChangeCanAnimateByTime callback)
		{
			if (_statesDictionary == null)
			{
				Init ();
			}

			UpdateAnimationNumber ();
            Debug.Log(_currentAnimationNumber);
			SetStateFromDictionary ();
			MainCanAnimateState = _currentState.IsCancelable;

			if (!MainCanAnimateState)
			{
				callback (_currentState.TotalAnimationTime);
			}
        }
	}
}
