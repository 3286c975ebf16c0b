/*
 * Has only an empty Awake, so adding it to an object does nothing.
 */
using UnityEngine;

public class IphoneFixer : MonoBehaviour {

	void Awake() 
	{

	}
}
