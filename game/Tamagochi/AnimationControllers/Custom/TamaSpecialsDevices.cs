/*
 * Adds the wire-building state to the default states. For non-cancelable animations, Animate locks
 * room movement for the animation's length. After every animation it subtracts _energyDecrease
 * from GlobalValues.Energy and calls AMRichMediaShow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Tamagochi.States;
using Rooms;

namespace Tamagochi.AnimationControllers.Custom
{
	[System.Serializable]
	public class TamaSpecialsDevices : AbstractAnimationController
	{
		[SerializeField]
		List<TamaDefaultState> _defaultStates;

        [SerializeField]
        TamaBuildWiresState _wireState;

		[SerializeField]
		int _energyDecrease = 50;

		protected override void Init ()
		{
			_statesDictionary = new Dictionary<int, AbstractAnimationState> ();

			foreach (TamaDefaultState st in _defaultStates)
			{
				_statesDictionary.Add (st.ClickID, st);
			}

			// The wire state's ClickID must differ from those of all default states, or Add
			// throws.
			_statesDictionary.Add (_wireState.ClickID, _wireState);
		}

		public override void Animate(ref bool MainCanAnimateState, ChangeCanAnimateByTime callback)
		{
			if (_statesDictionary == null)
			{
				Init ();
			}

			UpdateAnimationNumber ();
			Debug.Log (_currentAnimationNumber);
			SetStateFromDictionary ();
			MainCanAnimateState = _currentState.IsCancelable;

			if (!MainCanAnimateState)
			{
				StartCoroutine (LockRoom (_currentState.TotalAnimationTime));
				callback (_currentState.TotalAnimationTime);
			}

			// Invoke finds DecreaseEnergy by its name string, so renaming that method stops the
			// energy drain without any error. It is scheduled for cancelable states too; with the
			// default 50, a 3 s state lowers energy by 50 at 3 s.
			Invoke ("DecreaseEnergy", _currentState.TotalAnimationTime);
		}

		/// <summary>
		/// Sets FixikAnimationState to true for sec seconds and then back to false, running on this
		/// controller alongside the callback timer.
		/// </summary>
		IEnumerator LockRoom (float sec)
		{
			RoomMoveController.FixikAnimationState (true);
			yield return new WaitForSeconds (sec);

			RoomMoveController.FixikAnimationState (false);
		}

		void DecreaseEnergy ()
		{
			GlobalValues.Energy -= _energyDecrease;
			Debug.Log ("RM Show");
			CytaVanSdkBinding.Instance.AMRichMediaShow (string.Empty);
		}

	}
}
