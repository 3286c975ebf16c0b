/*
 * Registers the clean and phone states by ClickID. On each Animate it sets the current state and
 * reports whether it is cancelable. Once TotalAnimationTime seconds have passed, it subtracts
 * _energyDecrease from GlobalValues.Energy and calls AMRichMediaShow.
 */
using UnityEngine;
using System.Collections.Generic;
using Tamagochi.States;

namespace Tamagochi.AnimationControllers.Custom
{
	[System.Serializable]
	public class TamaSpecialsMainScene : AbstractAnimationController
	{
		[SerializeField]
		TamaCleanStuffState _cleanState;
		[SerializeField]
		TamaCallPhoneState _phoneState;

		[SerializeField]
		int _energyDecrease = 50;

		protected override void Init ()
		{
			_statesDictionary = new Dictionary<int, AbstractAnimationState>();

			_statesDictionary.Add (_cleanState.ClickID, _cleanState);
			// The two states need different ClickIDs, since Dictionary.Add throws on a duplicate
			// key.
			_statesDictionary.Add (_phoneState.ClickID, _phoneState);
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

			// Scheduled by method name whether or not the state is cancelable, so every animation
			// costs energy once it ends.
			Invoke ("DecreaseEnergy", _currentState.TotalAnimationTime);
		}

		void DecreaseEnergy ()
		{
			Debug.Log ("RM Show");
			GlobalValues.Energy -= _energyDecrease;
			CytaVanSdkBinding.Instance.AMRichMediaShow (string.Empty);
		}

	}
}
