/*
 * Trampoline obstacle whose pencil child is reset every time it is enabled: shown, placed 3.5
 * units up with no rotation. It is hidden on disable, so each pooled reuse starts from the same
 * pose.
 */
using UnityEngine;

namespace FlyMiniGame
{
    public class FlyTrampoline : FlyObstacle
    {
        [SerializeField] private GameObject _pencil;

        protected override void OnEnable()
        {
            base.OnEnable();

            _pencil.SetActive(true);
            _pencil.transform.localPosition = Vector3.up * 3.5f;
            _pencil.transform.localRotation = Quaternion.identity;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            _pencil.SetActive(false);
        }
    }
}
