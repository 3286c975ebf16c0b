using UnityEngine;

/// <summary>
/// Scene listener for the rich-media campaign window; CytaVanSdk_Android finds it in the scene.
/// </summary>
public class RichMediaService : MonoBehaviour {

	public void willShow(string message)
	{
		Debug.Log("RichMediaService::willShow " + message);
	}

	public void didShow(string message)
	{
		Debug.Log("RichMediaService::didShow " + message);
	}

	public void didClose(string message)
	{
		Debug.Log("RichMediaService::didClose " + message);
	}
}
