/*
 * Registers the rope and boarding states by ClickID. On each Animate it sets the current state and
 * reports whether it can be interrupted. TotalAnimationTime seconds later it subtracts
 * _energyDecrease (default 50) from GlobalValues.Energy and calls AMRichMediaShow.
 */
using UnityEngine;
using System.Collections.Generic;
using Tamagochi.States;

namespace Tamagochi.AnimationControllers.Custom
{
	[System.Serializable]
	public class TamaSpecialsShip : AbstractAnimationController
	{
		[SerializeField]
        TamaRopeState _ropeState;
		[SerializeField]
        TamaAbordageState _abordageState;

		[SerializeField]
		int _energyDecrease = 50;

		protected override void Init ()
		{
			_statesDictionary = new Dictionary<int, AbstractAnimationState>();

			_statesDictionary.Add (_ropeState.ClickID, _ropeState);
			// The two ClickIDs must differ, since Dictionary.Add throws on a repeated key.
			_statesDictionary.Add (_abordageState.ClickID, _abordageState);
		}

		public override void Animate(ref bool MainCanAnimateState, ChangeCanAnimateByTime callback)
		{
			if (_statesDictionary == null)
			{
				Init ();
			}

			UpdateAnimationNumber ();
			SetStateFromDictionary ();
			MainCanAnimateState = _currentState.IsCancelable;

			if (!MainCanAnimateState)
			{
				callback (_currentState.TotalAnimationTime);
			}

			// Invoke looks DecreaseEnergy up by its name string, so a rename breaks the call
			// without a compile error.
			Invoke ("DecreaseEnergy", _currentState.TotalAnimationTime);
		}

		void DecreaseEnergy ()
		{
			GlobalValues.Energy -= _energyDecrease;
			Debug.Log ("RM Show");
			CytaVanSdkBinding.Instance.AMRichMediaShow (string.Empty);
		}

	}
}
