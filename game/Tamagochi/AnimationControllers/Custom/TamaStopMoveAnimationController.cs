/*
 * Animation controller that ignores its arguments and always switches to the assigned stop state
 * when asked to animate. Its Init does nothing.
 */
using Tamagochi.States;
using UnityEngine;

namespace Tamagochi.AnimationControllers.Custom
{
    public class TamaStopMoveAnimationController : AbstractAnimationController
    {
        #region fields
        [SerializeField]
        private TamaStopState _stopState;
        #endregion

        #region Methods

        protected override void Init()
        {
        }

        public override void Animate(ref bool CanAnimateState, ChangeCanAnimateByTime callback)
        {
            ChangeState(_stopState);
        }
        #endregion
    }
}
