using UnityEngine;

/// <summary>
/// Scene listener for push messages the app was opened with; CytaVanSdk_Android finds it in the
/// scene.
/// </summary>
public class PushService : MonoBehaviour {

	public void didReceiveRemoteNotification(string message)
	{
		Debug.Log("PushService::didReceiveRemoteNotification " + message);
	}
}
