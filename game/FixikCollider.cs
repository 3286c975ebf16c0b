/*
 * Lets any code toggle, through one static property, the BoxCollider of the most recently awakened
 * instance.
 */
using UnityEngine;

public class FixikCollider : MonoBehaviour {
    private static Collider _collider;

    public static bool EnableCollider {
        get { return _collider.enabled; }
        set { _collider.enabled = value; }
    }

    private void Awake() {
        _collider = gameObject.GetComponent<BoxCollider>();
    }
}
