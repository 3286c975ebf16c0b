/*
 * Once SetFollowState(true) is called, moves the camera along x each frame to track the target,
 * leaving y and z unchanged.
 */
using UnityEngine;

namespace Tamagochi
{
    public class TamaCameraFollower : MonoBehaviour
    {
        [SerializeField] private Transform _target;

        private Transform _cachedTransform;

        private bool CanFollow;

        // Use this for initialization
        void Start()
        {
            _cachedTransform = gameObject.transform;
            // Start forces following off, so a SetFollowState(true) made before Start is
            // overwritten.
            CanFollow = false;

        }

        public void SetFollowState(bool canFollow)
        {
            CanFollow = canFollow;
        }

        // Update is called once per frame
        void Update()
        {
            if (CanFollow)
            {
                _cachedTransform.position = new Vector3(_target.position.x, _cachedTransform.position.y,
                    _cachedTransform.position.z);
            }
        }
    }
}
