/*
 * Show state for PopupWindow's state machine that reports State.Show and does nothing on enter,
 * execute or exit; CompleteChecker is an empty hook for subclasses to override.
 */
using UnityEngine;
using System;

namespace PopupFramework
{
    [Serializable]
    public class PopupDefaultShowState : FSMState<PopupWindow, PopupWindow.State>
    {
        public override PopupWindow.State StateID
        {
            get { return PopupWindow.State.Show; }
        }

        public override void Enter()
        {
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }

        protected virtual void CompleteChecker()
        {
        }

    }
}
