/*
 * Serializable entry that cycles trigger names for one player state by appending a counter. With
 * Jump and a StateCount of 3, successive calls give Jump0, Jump1, Jump2 and then Jump0 again.
 */
using System;
using UnityEngine;

namespace Tamagochi
{
    [Serializable]
    public sealed class TamaAnimationState
    {

        public enum PlayerStates
        {
            Jump,
            Crouch,
            HeadTap,
            LeftLeg,
            RightLeg,
            Stomach,
            MoveLeft,
            MoveRight,
            StopMove
        }

        public PlayerStates PlayerState;
        public int StateCount;
        private int currentState;

        public string GetTriggerName()
        {
            var triggerName = PlayerState.ToString() + currentState.ToString();
            currentState++;
            // A StateCount of 0 or 1 always yields suffix 0.
            if (currentState >= StateCount)
            {
                currentState = 0;
            }
            return triggerName;
        }

    }
}
