/*
 * Obstacle whose hit behaviour knocks it away with physics and then frees it. ObstacleBehaviour
 * cancels its tweens, adds a Rigidbody2D if needed, disables the collider, turns off gravity and
 * applies a random impulse plus spin. One second later Free undoes the rotation, rigidbody and
 * collider changes before the base Free.
 */
using UnityEngine;
using System.Collections;

namespace FlyMiniGame
{
    public class FlyDynamicObstacle : FlyObstacle
    {
        private Vector2 GetForce()
        {
            // The up part is 0..5 and the sideways part -3..3, so the push never points downward.
            Vector2 force = (Random.Range(0f, 5f) * Vector2.up) + (Random.Range(-3f, 3f) * Vector2.right);

            return force;
        }

        public override void ObstacleBehaviour()
        {
            // Stops any tween-driven movement so it does not fight the physics push.
            LeanTween.cancel(this.gameObject);

            if (GetComponent<Rigidbody2D>() == null)
            {
                gameObject.AddComponent<Rigidbody2D>();
            }
            GetComponent<Collider2D>().enabled = false;
            GetComponent<Rigidbody2D>().gravityScale = 0;
            GetComponent<Rigidbody2D>().AddForce(GetForce(), ForceMode2D.Impulse);
            GetComponent<Rigidbody2D>().AddTorque(5, ForceMode2D.Impulse);
            
            StartCoroutine(FreeCooldown());
        }

        private IEnumerator FreeCooldown()
        {
            yield return new WaitForSeconds(1f);
            Free();
        }

        public override void Free()
        {
            _cachedTransform.rotation = Quaternion.identity;
            // Removing the rigidbody lets the next use start without physics, and re-enabling the
            // collider lets it be hit again.
            Destroy(gameObject.GetComponent<Rigidbody2D>());
            GetComponent<Collider2D>().enabled = true;
            base.Free();
        }
    }
}
