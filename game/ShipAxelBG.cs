/*
 * Offsets the object's height from its starting y by the gyroscope gravity's y times _deltaY,
 * keeping its current x and z. For example, gravity.y -1 with _deltaY 0.5 lowers it by 0.5.
 */
using UnityEngine;

public class ShipAxelBG : MonoBehaviour {

    private Transform _instanceTransform;
    [SerializeField]
    private float _deltaY;

    private Vector3 _startPos;

    private void Awake() {
        _instanceTransform = this.transform;
        _startPos = _instanceTransform.position;
    }

    private void Update() {
        _instanceTransform.position = new Vector3(_instanceTransform.position.x,_startPos.y + Input.gyro.gravity.y*_deltaY, _instanceTransform.position.z);
    }
}
