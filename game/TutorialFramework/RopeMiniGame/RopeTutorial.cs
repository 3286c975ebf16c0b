/*
 * Two-part tutorial that reuses BaseFlyTutorial. The first part spawns an obstacle on
 * _spawnLines[1] and energy on _bonusLines[1], with the hint below _bonusLines[0], and its
 * accepted left tap starts the second part. The second part shows the hint below _bonusLines[1],
 * and its accepted right tap runs CompleteCondition. That clears the rope tutorial flag before the
 * base restores input and raises completion.
 */
using UnityEngine;
using System.Collections;
using TutorialFramework.FlyMiniGame;
using System.Collections.Generic;
using FlyMiniGame;
using ProgressBarFramework;

namespace TutorialFramework.RopeMiniGame
{
    public class RopeTutorial : BaseFlyTutorial
    {
        [SerializeField]
        protected List<FlyGameController.RunnerLine> _bonusLines;

        public override void StartTutorial()
        {
            Debug.Log("tutorial started");
            base.StartTutorial();
            StartCoroutine(FirstTutorialPart(_spawnLines[1], _bonusLines[1], _bonusLines[0], "Уклоняйся от препятствий"));
        }

        protected override IEnumerator FirstTutorialPart(FlyGameController.RunnerLine obstacleLine, FlyGameController.RunnerLine bonusLine, FlyGameController.RunnerLine gestureLine, string soundName)
        {
            _tapBehaviour = RunSecondTutorialPart;
            return base.FirstTutorialPart(obstacleLine, bonusLine, gestureLine, soundName);
        }

        private void RunSecondTutorialPart()
        {
            StartCoroutine(SecondTutorialPart(_bonusLines[1], "Собирай энергию"));
        }

        protected override IEnumerator SecondTutorialPart(FlyGameController.RunnerLine gestureLine, string soundName)
        {
            // Set at call time, so the tap that ends this part finishes the tutorial instead of
            // starting another part.
            _tapBehaviour = CompleteCondition;
            return base.SecondTutorialPart(gestureLine, soundName);
        }
       
        protected override void CompleteCondition()
        {
            GlobalValues.NeedRopeTutorial = false;
            base.CompleteCondition();
        }
    }
}
