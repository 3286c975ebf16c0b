/*
 * Builds a table of default states keyed by click ID on first use. Each Animate call picks the
 * state for the current animation number and reports through the ref flag whether it can be
 * interrupted.
 */
using System;
using System.Collections.Generic;
using Tamagochi.States;
using UnityEngine;

namespace Tamagochi.AnimationControllers
{
    [Serializable]
    public class TamaDefaultAnimationController : AbstractAnimationController
    {
        [SerializeField] 
        private List<TamaDefaultState> _States;

        #region Methods
        protected override void Init()
        {
            _statesDictionary = new Dictionary<int, AbstractAnimationState>();
            foreach (var state in _States)
            { 
                // Duplicate ClickID values make Add throw.
                _statesDictionary.Add(state.ClickID, state);
            }
        }

        public override void Animate(ref bool MainCanAnimateState, ChangeCanAnimateByTime callback)
        { 
            if (_statesDictionary == null)
            {
                Init();
            }

            UpdateAnimationNumber();
            SetStateFromDictionary();
                
            MainCanAnimateState = _currentState.IsCancelable;

            // When the state cannot be cancelled, the callback receives its total animation time.
            if (!MainCanAnimateState)
            {
                callback(_currentState.TotalAnimationTime);
            }
        }
        #endregion
    }
}
