/*
 * On each Animate call, picks a ship-scene state from a table keyed by click ID, logs the chosen
 * number and reports whether the state can be interrupted.
 */
using System;
using System.Collections.Generic;
using Tamagochi.States;
using UnityEngine;

namespace Tamagochi.AnimationControllers.Custom
{
    [Serializable]
    public class TamaStomachAnimationShipSceneController : AbstractAnimationController
    {
        [SerializeField]
        private List<TamaDefaultState> _defaultStates; 

        #region Methods
        protected override void Init()
        {
            _statesDictionary = new Dictionary<int, AbstractAnimationState>();
            foreach (var state in _defaultStates)
            { 
                // Dictionary.Add throws if two states share a ClickID.
                _statesDictionary.Add(state.ClickID, state);
            }
        }

        public override void Animate(ref bool MainCanAnimateState, ChangeCanAnimateByTime callback)
        { 
            // The table is built on the first Animate call.
            if (_statesDictionary == null)
            {
                Init();
            }

            UpdateAnimationNumber();
            Debug.Log(_currentAnimationNumber);
            SetStateFromDictionary();
                
            MainCanAnimateState = _currentState.IsCancelable;

            if (!MainCanAnimateState)
            {
                // A state that cannot be cancelled passes its total animation time to the
                // callback.
                callback(_currentState.TotalAnimationTime);
            }
        }
        #endregion
    }
}
