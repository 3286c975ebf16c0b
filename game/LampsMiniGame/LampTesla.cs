/*
 * Slides a clickable tesla into view and back out; clicking it raises a static event that lights
 * every lamp subscribed at that moment, then hides it.
 */
using UnityEngine;

namespace LampsMiniGame {
public class LampTesla : MonoBehaviour 
{
    public static event System.Action OnTeslaClick;
    private bool _isShowed;

    [SerializeField]
    private float _hideDelay = 2f;

    public void Show(bool hideWithDelay = true, bool timescaled = false) 
    {  
        _isShowed = true;

		// The collider is enabled only when the slide-in finishes, so the tesla can't be clicked
		// mid-motion.
		LeanTween.moveLocalY(gameObject, -5.26f, .5f).
			setEase(LeanTweenType.easeOutBack).setOnComplete(
				() => { GetComponent<Collider> ().enabled = true; }
			).setUseEstimatedTime(timescaled);

		if (hideWithDelay) {
			Invoke ("Hide", _hideDelay);
		}
    }

    public void Hide() 
    {  
        // This guard turns repeated hides, such as the delayed Invoke after a click, into no-ops.
        if (!_isShowed)
            return;
        
        _isShowed = false;
        GetComponent<Collider>().enabled = false;

		LeanTween.moveLocalY(gameObject, -10f, .5f).
			setEase(LeanTweenType.easeInBack);
    }
    
    public void TeslaClick() {
        SwitchOnAllLapms();
        Hide();
    }

    public static void SwitchOnAllLapms() {
        if (OnTeslaClick != null) {
            OnTeslaClick();
        }
    }
}
}
