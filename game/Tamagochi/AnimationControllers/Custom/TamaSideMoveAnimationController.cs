/*
 * Animation controller that ignores its arguments and always switches to the assigned side-move
 * state when asked to animate. Its Init does nothing.
 */
using Tamagochi.States;
using UnityEngine;

namespace Tamagochi.AnimationControllers.Custom
{
    public class TamaSideMoveAnimationController : AbstractAnimationController
    {
        #region fields
        [SerializeField]
        private TamaSideMoveState _moveState;
        #endregion

        #region Methods

        protected override void Init()
        {
        }

        public override void Animate(ref bool CanAnimateState, ChangeCanAnimateByTime callback)
        {
            ChangeState(_moveState);
        }
        #endregion
    }
}
