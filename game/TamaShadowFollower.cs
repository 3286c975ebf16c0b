/*
 * Each frame moves the shadow to the target's x position while keeping its own y and z.
 */
using UnityEngine;

public class TamaShadowFollower: MonoBehaviour 
{

	[SerializeField] private GameObject _shadowObject;
	[SerializeField] private Transform _target;

	void Update () {
		_shadowObject.transform.position = 
			new Vector3(_target.position.x,
			_shadowObject.transform.position.y,
			_shadowObject.transform.position.z);
	} 
}
