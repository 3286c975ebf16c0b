/*
 * Tracks app focus changes with a one-shot flag: _showRichMedia starts true, the next
 * become-active call clears it, and each entry into the background sets it again.
 */
using UnityEngine;

public class CytaVanSDK : MonoBehaviour {
	
    private int showCounter;
    private bool _showRichMedia = true;
    void OnLevelWasLoaded(int leveNumber) {
        // showCounter keeps its previous value, 0 on first load, when no LaunchCount key is
        // stored.
        if (PlayerPrefs.HasKey("LaunchCount")) {
            showCounter = PlayerPrefs.GetInt("LaunchCount");
        }
        if (Application.loadedLevelName == "MainScene" && showCounter>1) {
        }
    }
	// Called after UnityRegisterAppDelegateListener()
	public void UIApplicationDidBecomeActiveNotification()	{
		Debug.Log ("CytaVanSDK::UIApplicationDidBecomeActiveNotification "+_showRichMedia);
		if (_showRichMedia) {
			if (Application.loadedLevelName == "MainScene") {
			}
			_showRichMedia = false;
		}
	}
	// Called after UnityRegisterAppDelegateListener()
	public void UIApplicationDidEnterBackgroundNotification()	{
		Debug.Log ("CytaVanSDK::UIApplicationDidEnterBackgroundNotification "+_showRichMedia);
		_showRichMedia = true;
	}
    
    public void didChangeNetworkState(string networkStatus)
    {
    }
}
