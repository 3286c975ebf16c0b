/*
 * Drives the character's idle prompts. Two seconds after start, and then every 7 s until the
 * controller can animate, it plays the play and change-level thumb gestures that
 * SpecialMovesService asks for. Separately, a timer shared by all instances triggers the play
 * prompt after 20 s without a reset.
 */
using System.Collections;
using UnityEngine;

namespace Tamagochi
{
    public class TamaPlayer : MonoBehaviour
    {
        #region fields
        const float _tamaLetsPlayAnimWaitTime = 20f;

        private const string _leftTop = "ThumbLeftUp";
        private const string _leftdown = "ThumbLeftDown";

        [SerializeField]
        private Animator _playerAnimator;
        [SerializeField]
        private TamaAbstractPlayerController _anmationController;
        
        /// <summary>
        /// The timer is static, so ResetLetsPlayAnimWaitTimer called from other code restarts the
        /// idle countdown; Start also sets it to zero.
        /// </summary>
        private static float _tamaLetsPlayAnimWaitTimer = 0;
        #endregion

        #region Methods
        public void SetAnimationTrigger(string triggerName)
        {
            _playerAnimator.SetTrigger(triggerName);
        }

        private void Start()
        {
            _tamaLetsPlayAnimWaitTimer = 0;

            if (_anmationController != null)
            {
                StartCoroutine(ShowSpecialMoves());
            }
        }

        IEnumerator ShowSpecialMoves()
        {
            yield return new WaitForSeconds(2f);
            if (_anmationController.CanAnimate)
            {
                if (SpecialMovesService.NeedShowPlayAction())
                {
                    // The spoken prompt is skipped while a broken item exists, but the gesture
                    // still plays.
                    if (!global::Rooms.RoomMoveController.IsExistBrokeItem())
                    {
                        SceneSoundManager.SoundPlayRandom("Давай играть");
                    }
                    
                    SetAnimationTrigger(_leftdown);
                }

                if (SpecialMovesService.NeedShowChangeLevelAction())
                {
                    SetAnimationTrigger(_leftTop);
                }
            }
            else
            {
                // Retries after 5 s. The new coroutine waits its own 2 s, so the checks come 7 s
                // apart.
                yield return new WaitForSeconds(5);
                StartCoroutine(ShowSpecialMoves());
            }
        }

        private void Update()
        {
            _tamaLetsPlayAnimWaitTimer += Time.deltaTime;

            if (_tamaLetsPlayAnimWaitTimer > _tamaLetsPlayAnimWaitTime)
            {
                // The timer resets even when the controller cannot animate, so the prompt is tried
                // every 20 s.
                _tamaLetsPlayAnimWaitTimer = 0f;
                ShowLetsPlayOnIdle();
            }
        }

        public static void ResetLetsPlayAnimWaitTimer()
        {
            _tamaLetsPlayAnimWaitTimer = 0;
        }

        void ShowLetsPlayOnIdle()
        {
            // The null check is needed because Update runs even when no controller is assigned.
            if (_anmationController != null && _anmationController.CanAnimate)
            {
                SceneSoundManager.SoundPlayRandom("Давай играть");
                SetAnimationTrigger(_leftdown);
            }
        }
        #endregion
    }
}
