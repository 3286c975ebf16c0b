/*
 * Stores which side of the rope the player is on and flips the player model to match; it also
 * fires the Climb animation trigger.
 */
using UnityEngine;

namespace RopeMiniGame
{
    public class RopePlayer : MonoBehaviour
    {
        private const string _animationName = "Climb";

        [SerializeField]
        private ItemSide _playerSide;
        [SerializeField]
        private GameObject _playerGO;
        [SerializeField]
        private Animator _playerAnimator;

        public ItemSide CurrentPlayerSide { 
            get { return _playerSide; }
        }

        public void SetNewSide(InputSide side)
        {
            // Any InputSide other than Left maps to Right.
            if (side == InputSide.Left) 
            {
                _playerSide = ItemSide.Left;
            } 
            else 
            {
                _playerSide = ItemSide.Right;
            }
            ChangeVisual();
        }

        void ChangeVisual()
        {
            if (_playerSide == ItemSide.Left) {
                // Scale is written only when its x sign is wrong, and both branches reset y and z
                // to 1.
                if (_playerGO.transform.localScale.x < 0) {
                    _playerGO.transform.localScale = Vector3.one;
                }
            } else {
                if (_playerGO.transform.localScale.x > 0) {
                    _playerGO.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
        }

        public void Animate()
        {
            _playerAnimator.SetTrigger(_animationName);
        }
    }
}
