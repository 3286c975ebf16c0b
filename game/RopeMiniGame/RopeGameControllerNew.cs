/*
 * Runs the rope level on the fly-game controller. The rope and the background scroll at the same
 * speed while meters are counted, and spawning starts at once or after the tutorial. Cup progress
 * is read from and written to the Ship cup values.
 */
using UnityEngine;

namespace RopeMiniGame
{
    public class RopeGameControllerNew : FlyMiniGame.FlyGameController
    {
        [SerializeField]
        private FlyMiniGame.FlyBackgroundScroller _ropeScroll;

        protected override void StartGame ()
        {
            StartCoroutine(CountMetersCoroutine());
            _ropeScroll.StartScroll(_globalSpawnParams.Speed);
            _backgroundScroller.StartScroll(_globalSpawnParams.Speed);
            if (_tutorial != null && GlobalValues.NeedRopeTutorial) {
                _tutorial.StartTutorial();
            } else {
                ActivateSpawn();
            }
        }

        protected override void InitCup() 
        {
            _currentCup = GlobalValues.CupCount_Ship;
            UpdateCupGoal();
            Debug.Log("opened cup count " + _currentCup);
        }

        protected override void UpdateCupGlobalValue(int newValue)
        {
            GlobalValues.CupCount_Ship = newValue;
            GlobalValues.CupToReward_Ship = newValue;
        }
    }
}
