/*
 * Jump state that hops the player object along local z. It turns off the player's collider, tweens
 * z down by upPosition over half of _jumpTime, then back over the other half. On landing it turns
 * the collider back on and clears IsJumping. Entering also fires the Jump animator trigger and a
 * sound.
 */
using System;
using UnityEngine;

namespace FlyMiniGame
{
    [Serializable]
    public class FlyGamePlayerJumpState : FSMState<FlyGamePlayer, FlyGamePlayer.States>
    {
        [SerializeField] private float upPosition;
        [SerializeField]private float _jumpTime = 1;
        [SerializeField] private Animator _playerAnimator;

        private float _cachedZPos;

        public override FlyGamePlayer.States StateID{get{return FlyGamePlayer.States.Jump;}}

        public override void Enter()
        {
            JumpUp();
            _playerAnimator.SetTrigger("Jump");
            SceneSoundManager.SoundPlayRandom("Уууу", false);
        }

        public override void Exit()
        {

        }

        private void JumpUp()
        {
            entity.SetColliderState(false);
            // The machine goes back to Fly from inside Enter, so CanMove and slides are available
            // while the hop plays; only the collider stays off until landing.
            entity.ChangeState(FlyGamePlayer.States.Fly);
            _cachedZPos = entity.PlayerObj.transform.localPosition.z;
            // With upPosition 2, _jumpTime 1 and z 0, the object reaches z -2 after 0.5 s and
            // returns to the cached 0 after another 0.5 s.
            LeanTween.moveLocalZ(entity.PlayerObj, _cachedZPos - upPosition, _jumpTime/2)
                .setEase(LeanTweenType.easeOutQuad)
                .setOnComplete(FallDown);
        }

        private void FallDown()
        {
            LeanTween.moveLocalZ(entity.PlayerObj, _cachedZPos, _jumpTime/2)
                .setEase(LeanTweenType.easeInQuad)
                .setOnComplete(()=>
                    {
                        entity.SetColliderState(true);
                        entity.SetJumpState(false);  
                    });
        }
    }
}
