/*
 * Launches one randomly chosen lamp from below the screen with a physics impulse. The lamp is then
 * either lit when the static LampTesla click event fires, or reported lost when it reaches a
 * trigger tagged DeadZone. Init must run first: it subscribes to the tesla event, spawns the lamp
 * visual and stores the release callback. Lighting runs a timed chain of SwitchOn, HideAfterOn and
 * LampSwitchOff. Both endings unsubscribe, destroy the visual and hand the object back through the
 * callback. The three static events carry no lamp argument, so listeners can only count outcomes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

namespace LampsMiniGame {
    public class LampObject : MonoBehaviour 
    {
        /// <summary>
        /// Static, so one subscription hears every lamp; raised once for each lamp lit by a tesla
        /// click.
        /// </summary>
        public static event Action OnLampSwichOn;
        public static event Action OnLampFall;
        public static event Action OnLampSwichOff;

        private const string DeadZoneTag = "DeadZone";
        
        [SerializeField]
        private List<GameObject> _lamps = new List<GameObject>();
        private GameObject _currentLamp;
        private Rigidbody _cachedRigidbody;
        private Action<LampObject> _releaseMethod;

        void OnDisable ()
        {
            LampTesla.OnTeslaClick -= SwitchOn;
        }

        public void Init(Action<LampObject> releaseCallback)
        {
            LampTesla.OnTeslaClick += SwitchOn;

            _releaseMethod = releaseCallback;

            GetComponent<Collider>().enabled = true;
            if(_cachedRigidbody == null)
            {
                _cachedRigidbody = GetComponent<Rigidbody>();
            }

            // The int overload of Random.Range excludes its upper bound, so any index from 0 to
            // Count-1 can be picked; _lamps must hold at least one prefab.
            _currentLamp = Instantiate(_lamps[UnityEngine.Random.Range(0, _lamps.Count)]);
            _currentLamp.transform.parent = transform;
            _currentLamp.transform.localPosition = Vector3.zero;

            float xPos = UnityEngine.Random.Range(-4f, 4f);
            transform.position = new Vector3(xPos, -6f, 0);

            // Pushes the lamp toward and past the centre. For example, xPos 3 with a random 0.5
            // gives -1 * 1 * (3 + 0.5) = -3.5.
            float xImpulse = -1f * Mathf.Sign(xPos) * (Mathf.Abs(xPos) + UnityEngine.Random.Range(0f, 1));
            float yImpulse = UnityEngine.Random.Range(10f, 15f);
            // Zeroed so the impulse alone sets the launch speed, even if the body was still moving
            // from an earlier launch.
            _cachedRigidbody.velocity = Vector3.zero;
            _cachedRigidbody.AddForce(new Vector3(xImpulse, yImpulse, 0f), ForceMode.Impulse);
            _cachedRigidbody.AddTorque(new Vector3(0f, 0f, UnityEngine.Random.Range(-30f, 30f)));
            
		}

        public void SwitchOn()
        {
            LampTesla.OnTeslaClick -= SwitchOn;

            // With the collider off, the DeadZone trigger can no longer fire, so a lit lamp is not
            // also reported as fallen.
            GetComponent<Collider>().enabled = false;

            if (OnLampSwichOn != null) {
                OnLampSwichOn();
            }

			var lampOnSprite = _currentLamp.transform.FindChild("lampOnSprite").GetComponent<tk2dSprite>();
			LeanTween.value(gameObject, 0, 1.0f, .1f).setEase(LeanTweenType.linear).setOnUpdate(
				(float alpha) => {
					lampOnSprite.color = new Color(lampOnSprite.color.r, lampOnSprite.color.g, lampOnSprite.color.b, alpha);
				}
			);

            // The on-sprite fades in over 0.1 s. At 0.5 s every child sprite fades out over 0.4 s,
            // so the lamp is released about 0.9 s after lighting.
            Invoke("HideAfterOn", 0.5f);
		}

        private void HideAfterOn()
        {
			var sprites = _currentLamp.GetComponentsInChildren<tk2dSprite>().ToList();
			LeanTween.value(gameObject, 1.0f, 0, .4f).setEase(LeanTweenType.linear).setOnUpdate(
				(float alpha) => {
					sprites.ForEach(a => {
						a.color = new Color(a.color.r, a.color.g, a.color.b, alpha);
					});
				}
			).setOnComplete(LampSwitchOff);
        }

        private void LampSwitchOff()
        {
            if (OnLampSwichOff != null) {
                OnLampSwichOff();
            }

            FreeSelf();
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.tag == DeadZoneTag) 
            {
                LampTesla.OnTeslaClick -= SwitchOn;
                
                if (OnLampFall != null) {
                    OnLampFall();
                }                
                FreeSelf();
            }
        }

        /// <summary>
        /// Destroys only the spawned lamp visual; this object itself is left to the release
        /// callback.
        /// </summary>
        private void FreeSelf() {
            if (_currentLamp != null) {
                Destroy(_currentLamp);
            }
            
            if (_releaseMethod != null) {
                _releaseMethod(this);
            }
        }
    }
}
