/*
 * Turns swipes, body clicks and room-move events into character animations, each played through an
 * AbstractAnimationController. _canAnimate acts as a lock: UseController drops requests while it
 * is false, Animate receives it by ref, and it is restored through the ChangeCanAnimateByTime
 * callback after a delay. Handlers are subscribed in OnEnable and removed in OnDisable. During a
 * room move the input handlers stay detached until Stop arrives.
 */
using System.Collections;
using UnityEngine;

namespace Tamagochi
{
    public abstract class TamaAbstractPlayerController : AbstractGameController
    {
        /// <summary>
        /// Any controller field may be left null, and UseController ignores null ones.
        /// </summary>
        [SerializeField] protected AbstractAnimationController _jumpController;
        [SerializeField] protected AbstractAnimationController _crouchController;
        [SerializeField] protected AbstractAnimationController _headController;
        [SerializeField] protected AbstractAnimationController _leftLegController;
        [SerializeField] protected AbstractAnimationController _rightLegController;
        [SerializeField] protected AbstractAnimationController _stomachController;
        [SerializeField] protected AbstractAnimationController _leftMoveController;
        [SerializeField] protected AbstractAnimationController _rightMoveController;
        [SerializeField] protected AbstractAnimationController _stopStateController;
        [SerializeField] protected AbstractAnimationController _specialsController;
        [SerializeField] protected AbstractAnimationController _voiceListenContoller;
        [SerializeField] protected AbstractAnimationController _voicePlaybackContoller;

        protected bool _canAnimate = true;

        /// <summary>
        /// Cleared while the voice-listen state is on. It blocks body clicks but not swipes.
        /// </summary>
        private bool _isActive = true;

        public bool CanAnimate { get { return _canAnimate; } }

        protected virtual void OnEnable()
        {
            TamaInputController.OnSwipe += OnSwipeHandler;
            TamaInputController.OnClick += OnClickBodyHandler;
            Rooms.RoomMoveController.MoveToLeft += MoveLeftHandler;
            Rooms.RoomMoveController.MoveToRight += MoveRightHandler;
            Rooms.RoomMoveController.Stop += StopHandler;
        }

        protected virtual void OnDisable()
        {
            TamaInputController.OnSwipe -= OnSwipeHandler;
            TamaInputController.OnClick -= OnClickBodyHandler;
            Rooms.RoomMoveController.MoveToLeft -= MoveLeftHandler;
            Rooms.RoomMoveController.MoveToRight -= MoveRightHandler;
            Rooms.RoomMoveController.Stop -= StopHandler;
            // A wait coroutine that would end a lock stops with the object.
            _canAnimate = true;
        }

        /// <summary>
        /// The listen animation is requested before the lock is set, because UseController drops
        /// any request made once _canAnimate is false.
        /// </summary>
        private void SetState(bool playbackState)
        {
            _isActive = !playbackState;
            if (playbackState)
            {
                UseController(_voiceListenContoller);
                _canAnimate = false;
            }
            else
            {
                _canAnimate = true;
            }
        }

        private void SetStartPlaback()
        {
            UseController(_voicePlaybackContoller);
        }

        protected override void Init()
        {

        }

        /// <summary>
        /// Sides other than Up and Down only reset the idle timer.
        /// </summary>
        protected virtual void OnSwipeHandler(InputSide side)
        {
            TamaPlayer.ResetLetsPlayAnimWaitTimer();
            if (side == InputSide.Up)
            {
                UseController(_jumpController);
            }

            if (side == InputSide.Down)
            {
                UseController(_crouchController);
            }
        }

        protected virtual void OnClickBodyHandler(BodyPart part)
        {
            if (_isActive)
            {
                TamaPlayer.ResetLetsPlayAnimWaitTimer();
                // A body click completes the head or body tutorial phase when that phase is
                // current.
                if (TamaTutorialManager.CurrentPhase == TamaTutorialPhase.phaseNolikHead)
                {
                    TamaTutorialManager.TutorialPhaseComplete();
                }
                if (TamaTutorialManager.CurrentPhase == TamaTutorialPhase.phaseNolikBody)
                {
                    TamaTutorialManager.TutorialPhaseComplete();
                }

                switch (part)
                {
                    case BodyPart.Head:
                        UseController(_headController);
                        break;

                    case BodyPart.Torso:
                        UseController(_stomachController);
                        break;

                    case BodyPart.LeftLeg:
                        UseController(_leftLegController);
                        break;

                    case BodyPart.RightLeg:
                        UseController(_rightLegController);
                        break;
                }
            }
        }

        private void MoveLeftHandler()
        {
            TamaPlayer.ResetLetsPlayAnimWaitTimer();
            // Input stays unsubscribed while the room moves and is restored by StopHandler.
            TamaInputController.OnSwipe -= OnSwipeHandler;
            TamaInputController.OnClick -= OnClickBodyHandler;
            UseController(_leftMoveController);
        }

        private void MoveRightHandler()
        {
            TamaPlayer.ResetLetsPlayAnimWaitTimer();
            TamaInputController.OnSwipe -= OnSwipeHandler;
            TamaInputController.OnClick -= OnClickBodyHandler;
            UseController(_rightMoveController);
        }

        private void StopHandler()
        {
            TamaPlayer.ResetLetsPlayAnimWaitTimer();
            // Removing before adding keeps a single subscription even when Stop arrives without a
            // prior move, because removing an absent handler does nothing.
            TamaInputController.OnSwipe -= OnSwipeHandler;
            TamaInputController.OnClick -= OnClickBodyHandler;
            TamaInputController.OnSwipe += OnSwipeHandler;
            TamaInputController.OnClick += OnClickBodyHandler;
            UseController(_stopStateController);
        }

        /// <summary>
        /// Requests made during the lock are dropped, not queued.
        /// </summary>
        protected virtual void UseController(AbstractAnimationController controller)
        {
            if (_canAnimate && controller != null)
            {
                controller.Animate(ref _canAnimate, ChangeCanAnimateByTime);
            }
        }

        public void ShowSpecialAnimation(int animationClickID)
        {
            if (_canAnimate && _specialsController != null)
            {
                // The animation number is set before Animate so the chosen special animation
                // plays.
                _specialsController.SetAnimationNumber(animationClickID);
                _specialsController.Animate(ref _canAnimate, ChangeCanAnimateByTime);
            }
        }

        /// <summary>
        /// Each call starts its own coroutine, and when overlapping delays finish, each one unlocks
        /// on its own.
        /// </summary>
        protected virtual void ChangeCanAnimateByTime(float time)
        {
            StartCoroutine(ChangeCanAnimateByTimeCoroutine(time));
        }

        private IEnumerator ChangeCanAnimateByTimeCoroutine(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            _canAnimate = true;
        }
    }
}
