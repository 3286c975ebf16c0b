/*
 * Slide state that tweens the whole player object linearly to entity.SlidePos over entity.Speed
 * seconds. It then stores the target x in the animator's CharacterPosition and returns to Fly. A
 * left or right slide trigger fires on entry unless the player is mid-jump.
 */
using System;
using UnityEngine;

namespace FlyMiniGame
{
    [Serializable]
    public class FlyGamePlayerSlideState : FSMState<FlyGamePlayer, FlyGamePlayer.States>
    {
        [SerializeField] private Animator _playerAnimator;

        public override FlyGamePlayer.States StateID{get{return FlyGamePlayer.States.Slide;}}

        public override void Enter()
        {
            if(!entity.IsJumping)
                ChangePlayerAnimation();
            MoveTo(entity.SlidePos);
        }

        public override void Exit()
        {

        }

        protected virtual void ChangePlayerAnimation()
        {
            // Any side other than Left plays the right-slide animation.
            if(entity.SlideSide == InputSide.Left)
            {
                _playerAnimator.SetTrigger("SlideLeft");
            }
            else
            {
                _playerAnimator.SetTrigger("SlideRight");
            }
        }

        public void MoveTo(Vector3 newPosition)
        {
            // Speed is the tween duration in seconds, so a larger value gives a slower slide.
            LeanTween.move(entity.gameObject, newPosition, entity.Speed)
                .setEase(LeanTweenType.linear)
                .setOnComplete(()=>
                               { 
                    _playerAnimator.SetFloat("CharacterPosition", newPosition.x);
                    entity.ChangeState(FlyGamePlayer.States.Fly);
                });
        }
    }
}
