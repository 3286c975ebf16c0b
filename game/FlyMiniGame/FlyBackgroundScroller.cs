/*
 * Scrolls a background object along Y toward _scrollTo with a linear LeanTween loop that jumps
 * back on each repeat. The loop duration is distance over speed; for example, _scrollTo -20 at
 * speed 4 gives 5 s. _scrollWithTime replaces this with the fixed _scrollTime.
 */
using UnityEngine;

namespace FlyMiniGame
{
    public class FlyBackgroundScroller : AbstractGameController
    {
        [SerializeField] private GameObject _background;
        [SerializeField] private float _scrollTo;
        [SerializeField] private bool _scrollWithTime;
        [SerializeField] private float _scrollTime = 10f;
        private float scrollSpeed;
        private float scrollTime;

        private bool restart;
        protected override void Init()
        {
            
        }

        public void StartScroll(float withSpeed)
        {
            scrollSpeed = withSpeed;
            scrollTime = Mathf.Abs(_scrollTo / scrollSpeed);
            Scroll();
        }

        public void UpdateSpeed(float newSpeed)
        {
            scrollSpeed = newSpeed;
            scrollTime = Mathf.Abs(_scrollTo / scrollSpeed);
            // The running tween keeps its old duration. The new one takes effect at the next loop
            // end, when the completion callback rebuilds the tween. restart is never cleared, so
            // every later loop end rebuilds it too.
            restart = true;
        }

        public void StopScrolling()
        {
            LeanTween.cancel(_background);
        }

        private void Scroll()
        {
            if (_scrollWithTime)
            {
                scrollTime = _scrollTime;
            }

            // setOnCompleteOnRepeat makes the callback fire at the end of every loop, not just
            // once.
            LeanTween.moveY(_background, _scrollTo, scrollTime).setEase(LeanTweenType.linear).setLoopClamp().setOnCompleteOnRepeat(true).setOnComplete(() =>
            {
                if (restart)
                {
                    RestartScrolling();
                }
            });
        }

        private void RestartScrolling()
        {
            StopScrolling();
            // Each rebuilt loop starts from the world origin.
            _background.transform.position = Vector3.zero;
            Scroll();
        }
    }
}
