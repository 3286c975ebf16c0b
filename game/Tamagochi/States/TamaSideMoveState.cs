/*
 * Stores the controller and sets the animator bool named by _animatorBoolName to true. Nothing
 * here resets that bool; it stays set until another state, such as TamaStopState with a matching
 * name, clears it.
 */
using UnityEngine;

namespace Tamagochi.States
{
    [System.Serializable]
    public class TamaSideMoveState : AbstractAnimationState
    {
        [SerializeField]
        Animator _playerAnimator;
        [SerializeField]
        GameObject _playerGO;
        [SerializeField]
        bool IsInverse;
        [SerializeField]
        float _roomMoveSpeed;
        [SerializeField]
        string _animatorBoolName;

        protected override void Animate(AbstractAnimationController myController) {
            _controller = myController;
            _playerAnimator.SetBool(_animatorBoolName, true);
        }
    }
}
