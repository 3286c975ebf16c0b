/*
 * Makes a background layer wrap around horizontally. The layer's distance from _main is measured
 * once at Awake. When the layer's world x goes past that distance either way, it jumps to the
 * opposite side of _main, for example with distance 10 and main at 0, x 10.5 jumps to -10.
 */
using UnityEngine;

namespace Rooms {
    public class LayerWatcher : MonoBehaviour {
        [SerializeField] private Transform _main;

        private float _distance;

        private void Awake() {
            _distance = Mathf.Abs(transform.position.x - _main.position.x);
        }

        private void Update() {
            if (transform.position.x > _distance) {
                transform.position = new Vector3(_main.position.x - _distance, transform.position.y, transform.position.z);
            }

            if (transform.position.x < -_distance) {
                transform.position = new Vector3(_main.position.x + _distance, transform.position.y, transform.position.z);
            }
        }
    }
}
