/*
 * Popup that drives its show and hide animations through a two-state machine built from the states
 * held by its show and hide containers. Show stores the completion callback, builds the machine on
 * first use and switches to Show. Hide stores its own callback and switches to Hide, so it relies
 * on an earlier Show having created the machine.
 */
using UnityEngine;

namespace PopupFramework
{
    [RequireComponent(typeof(DefaultShowContainer), typeof(DefaultHideContainer))]
    public class PopupWindow : AbstractPopup
    {
        public enum State
        {
            Show,
            Hide
        }

        private FiniteStateMachine<PopupWindow, State> _FSM;

        [SerializeField] private AbstractPopupStateContainer _showContainer;

        [SerializeField] private AbstractPopupStateContainer _hideContainer;

        protected virtual void InitStateMachine()
        {
            // Both containers must be assigned; otherwise _FSM stays null and only the error is
            // logged.
            if (_showContainer != null && _hideContainer != null)
            {
                _FSM = new FiniteStateMachine<PopupWindow, State>(this);
                _FSM.RegisterState(_showContainer.State);
                _FSM.RegisterState(_hideContainer.State);
            }
            else
            {
                Debug.LogError("failed to init state machine! missing states!");
            }
        }

        public override void Show(CompleteAnimationDelegate newCompleteShowCallback)
        {

            _showComplete = newCompleteShowCallback;
            if (_FSM == null)
            {
                InitStateMachine();
            }
            _FSM.ChangeState(State.Show);

        }

        public override void Hide(CompleteAnimationDelegate newCompleteHideCallback)
        {

            _hideComplete = newCompleteHideCallback;
            _FSM.ChangeState(State.Hide);

        }
    }
}
