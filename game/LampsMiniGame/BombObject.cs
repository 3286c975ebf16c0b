/*
 * Bomb bonus in the lamps game. Init launches it upward from below the screen, and it stays live
 * until picked up or until it enters the dead zone. Pickup spawns an explosion and raises the
 * static OnBombPickUp event. Both exits call SetState(false), which here keeps the object and only
 * disables its collider, sprite and physics, so Init can relaunch it.
 */
using UnityEngine;
using System;

namespace LampsMiniGame
{
    public class BombObject : LampBonusObject
    {
        private const string DeadZoneTag = "DeadZone";
        [SerializeField] private GameObject _explosionPrefab;
        [SerializeField] private Rigidbody _rigidbody;
        [SerializeField] private Collider _collider;
        [SerializeField] private Renderer _bombSprite;

        private bool _state = false;

        public static event Action OnBombPickUp;

        protected override void OnPickUp()
        {
            GameObject explode = Instantiate(_explosionPrefab);
            explode.transform.position = transform.position;

            if(OnBombPickUp != null)
            {
                OnBombPickUp();
            }

            SetState(false);
        }

        void OnTriggerEnter(Collider other)
        {
            if(other.tag == DeadZoneTag)
            {
                SetState(false);
            }
        }

        public void Init()
        {
            // Ignored while a launch is still live, so a bomb in flight is never relaunched.
            if(!_state)
            {
                float x = UnityEngine.Random.Range(-4f,4f);
                transform.position = new Vector3(x,-6,0);
                // The horizontal impulse points back toward the centre and grows with distance: x
                // 3 gives between -3 and -4. Because Mathf.Sign(0) is 1, x 0 gives between 0 and
                // -1.
                float powerX = -1f* Mathf.Sign(x) * (Mathf.Abs(x) + UnityEngine.Random.Range(0f,1f));
                float powerY = UnityEngine.Random.Range(10f,15f);
                
                // The state is set before the forces because a kinematic body ignores AddForce,
                // and SetState(true) clears isKinematic.
                SetState(true);

                // Clears any velocity left from the previous flight.
                _rigidbody.velocity = Vector3.zero;
                _rigidbody.AddForce(new Vector3(powerX,powerY,0), ForceMode.Impulse);
                _rigidbody.AddTorque(new Vector3(0,0,UnityEngine.Random.Range(-30f,30f)));
            }
        }

        protected override void SetState(bool state)
        {
            _state = state;
            _collider.enabled = state;
            _rigidbody.isKinematic = !state;
            _bombSprite.enabled = state;
        }
    }
}
