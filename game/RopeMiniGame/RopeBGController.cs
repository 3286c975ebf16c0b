/*
 * Scrolls two background pieces down by delta on each climb step. A piece is sent back to initPos
 * once it ends below y -45, so the pair loops.
 */
using UnityEngine;

namespace RopeMiniGame
{
    public class RopeBGController : AbstractGameController
    {
        [SerializeField]
        private GameObject BG0;
        [SerializeField]
        private GameObject BG1;
        [SerializeField]
        private Vector3 delta;
        [SerializeField]
        private Vector3 initPos;

        protected override void Init()
        {
        }

        public void Move(float time)
        {
            // Each tween starts from the current position, so steps add up; the reset check runs
            // only when a tween completes.
            LeanTween.move(BG0, BG0.transform.position - delta, time).setEase(LeanTweenType.linear).setOnComplete(
                () => CheckBG(BG0));
            LeanTween.move(BG1, BG1.transform.position - delta, time).setEase(LeanTweenType.linear).setOnComplete(
                () => CheckBG(BG1));
        }

        private void CheckBG(GameObject bg)
        {
            if (bg.transform.position.y < -45f)
            {
                bg.transform.position = initPos;
            }
        }
    }
}
