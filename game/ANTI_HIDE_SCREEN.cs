/*
 * Stops the device screen from dimming or sleeping once this object awakes.
 */
using UnityEngine;

public class ANTI_HIDE_SCREEN : MonoBehaviour 
{
	private void Awake() 
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
