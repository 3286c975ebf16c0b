/*
 * Pooled falling obstacle. Move tweens it straight down by _lengthK units at constant speed. Free
 * runs when that tween ends or when a handler calls it; it cancels the obstacle's tweens and hands
 * it back to its pool manager, or only deactivates it when no manager was set.
 */
using UnityEngine;

namespace FlyMiniGame
{
    public class FlyObstacle : AbstractFlyGameObject
    {
        protected IPoolManager<FlyObstacle> manager;
        private Transform _cachedEndPoint;
        private Vector3 dir = Vector3.down;
        /// <summary>
        /// Default travel distance taken from screen height, so 1080 pixels gives 10.8 + 10 = 20.8
        /// units.
        /// </summary>
        private float _lengthK = Screen.height / 100f + 10f;
        public override void Move(float speed)
        {
            // Duration is distance over speed, so a distance of 20 at speed 5 takes 4 s.
            float time = _lengthK / speed;
            Vector3 endPos = _cachedTransform.position + dir * _lengthK;

            LeanTween.moveLocal(gameObject, endPos, time)
                .setEase(LeanTweenType.linear)
                .setOnComplete(Free);
        }

        public void Move(float speed, Transform endPoint)
        {
            _cachedEndPoint = endPoint;
            // Distance becomes the sum of the absolute y values: a start at y 6 and an end at y -4
            // give 10, which equals the vertical gap when the points lie on opposite sides of y 0.
            _lengthK = Mathf.Abs(_cachedTransform.position.y) + Mathf.Abs(_cachedEndPoint.position.y);
            Move(speed);
        }

        protected override void AwakeInit()
        {
            base.AwakeInit();
        }

        public void SetManager(IPoolManager<FlyObstacle> newManager)
        {
            // The first manager set is kept, and later calls are ignored.
            if (manager == null)
                manager = newManager;
        }

        public void StopMoving()
        {
            LeanTween.cancel(gameObject);
        }

        public virtual void Free()
        {
            LeanTween.cancel(gameObject);

            if (manager != null)
                manager.FreeObject(this);
            else
                gameObject.SetActive(false);
        }

        public virtual void ObstacleBehaviour()
        {
            
        }
    }
}
