/*
 * Beat state of the player machine. Entering enables the hand's collider and tweens the hand up
 * over 0.25 s with an overshooting ease, then back down over 0.25 s. When the hand is back down,
 * it disables the collider and returns the player to Fly.
 */
using UnityEngine;
using System;

namespace FlyMiniGame
{
    [Serializable]
    public class FlyGamePlayerBeatState : FSMState<FlyGamePlayer, FlyGamePlayer.States>
    {
        [SerializeField] private GameObject _handPrefab;
        private FlyGamePlayer.States _defaultState;
        /// <summary>
        /// These are absolute local positions, not offsets: the hand goes from y 0.4 back to y
        /// -0.5, and it always ends at -0.5 wherever it started.
        /// </summary>
        private Vector3 _startPos = new Vector3(0, -0.5f, 0);
        private Vector3 _localMaxHandMove = new Vector3(0, 0.4f, 0);

        public override FlyGamePlayer.States StateID
        {
            get { return FlyGamePlayer.States.Beat; }
        }

        public override void Enter()
        {
            BeatUp();
        }

        public override void Exit()
        {

        }

        private void BeatUp()
        {
            // The collider is on only for the half-second swing, from entering Beat until the down
            // tween completes.
            _handPrefab.GetComponent<Collider2D>().enabled = true;
            LeanTween.moveLocal(_handPrefab, _localMaxHandMove, 0.25f)
                .setEase(LeanTweenType.easeOutBack)
                .setOnComplete(BeatDown);   
        }

        private void BeatDown()
        {
            LeanTween.moveLocal(_handPrefab, _startPos, 0.25f)
                .setEase(LeanTweenType.easeInBack)
                .setOnComplete(() => 
                {
                    _handPrefab.GetComponent<Collider2D>().enabled = false;
                    // Returning to Fly here is the only way out of Beat, so Beat always lasts the
                    // full 0.5 s of both tweens.
                    entity.ChangeState(FlyGamePlayer.States.Fly);
                });      
        }
    }
}
