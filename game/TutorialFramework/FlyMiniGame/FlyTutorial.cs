/*
 * Three-part tutorial for the fly mini-game. The first part is an obstacle dodged with a left tap,
 * the second is energy taken with a right tap, and the third is a double obstacle dodged with a
 * right tap. Each override sets _tapBehaviour before delegating to the base coroutine, so an
 * accepted tap starts the next part. The last part's tap runs CompleteCondition, which clears the
 * tutorial flag. When objects are freed, the extra double-obstacle pool is checked first.
 */
using UnityEngine;
using System.Collections;
using FlyMiniGame;
using ProgressBarFramework;

namespace TutorialFramework.FlyMiniGame
{
    public sealed class FlyTutorial : BaseFlyTutorial
    {
        [SerializeField]
        private GameObject _doubleObstacle;

        private GenericPool<FlyObstacle> _doubleObstaclePool;

        public override void StartTutorial()
        {
            base.StartTutorial();
            // The obstacle and the energy share _spawnLines[1], while the hint sits below the end
            // of _spawnLines[0].
            StartCoroutine(FirstTutorialPart(_spawnLines[1], _spawnLines[1], _spawnLines[0], "Уклоняйся от препятствий"));
        }

        protected override void InitPools()
        {
            base.InitPools();
            _doubleObstaclePool = new GenericPool<FlyObstacle>(_doubleObstacle);
        }

        protected override IEnumerator FirstTutorialPart(FlyGameController.RunnerLine obstacleLine, FlyGameController.RunnerLine bonusLine, FlyGameController.RunnerLine gestureLine, string soundName)
        {
            _tapBehaviour = RunSecondTutorialPart;
            // This override has no yield, so _tapBehaviour is set at call time and the base
            // iterator is returned for StartCoroutine to run.
            return base.FirstTutorialPart(obstacleLine, bonusLine, gestureLine, soundName);
        }

        private void RunSecondTutorialPart()
        {
            StartCoroutine(SecondTutorialPart(_spawnLines[1], "Собирай энергию"));
        }

        protected override IEnumerator SecondTutorialPart(FlyGameController.RunnerLine gestureLine, string soundName)
        {
            _tapBehaviour = RunThirdTutorial;
            return base.SecondTutorialPart(gestureLine, soundName);
        }

        private void RunThirdTutorial()
        {
            StartCoroutine(ThirdTutorialPart());
        }

        private IEnumerator ThirdTutorialPart()
        {
            float speed = FlyGameController.instance.SpawnParams.Speed;

            FlyObstacle spawnedDouble = _doubleObstaclePool.GetObjectFromPool();

            CreateObjectAt(ref spawnedDouble, _spawnLines[0], speed);

            yield return new WaitForSeconds(2f);

            SceneSoundManager.SoundPlayRandom("Уклоняйся от препятствий",false);
            Time.timeScale = 0.001f;
            // The hint goes below the end of _spawnLines[2], and the accepted right tap here runs
            // CompleteCondition.
            ShowTapGesture(new Vector3(_spawnLines[2].endLinePoint.position.x, -3.5f, 0f), 1f);
            _tapBehaviour = CompleteCondition;
            _inputModification = UseRightTap;
        }

        protected override void CompleteCondition()
        {
            // The flag is cleared before the base raises completion, so listeners already see it
            // as false.
            GlobalValues.NeedFlyTutorial = false;
            base.CompleteCondition();
        }

        public override void FreeObject(FlyObstacle obj)
        {
            if (_doubleObstaclePool.IsObjectExistInPool(obj))
            {
                _doubleObstaclePool.ReleaseObject(obj);
                return;
            }
            base.FreeObject(obj);
        }
    }
}
