using UnityEngine;

/// <summary>
/// A room interface element that is shown at full size with its collider on, or hidden at zero
/// scale with its collider off. Timed changes scale over ShowHideTime.
/// </summary>
public class GUIElement : MonoBehaviour
{
    private const float ShowHideTime = 0.2f;

    public void ShowGUIElement(bool isTimed)
    {
        SetState(true, isTimed);
    }

    public void HideGUIElement(bool isTimed)
    {
        SetState(false, isTimed);
    }

    private void SetState(bool isShown, bool isTimed)
    {
        // The collider changes at once, so a hiding element can no longer be tapped.
        if (GetComponent<Collider>() != null)
            GetComponent<Collider>().enabled = isShown;

        LeanTween.cancel(gameObject);
        Vector3 scale = isShown ? Vector3.one : Vector3.zero;
        if (isTimed)
            LeanTween.scale(gameObject, scale, ShowHideTime).setEase(isShown ? LeanTweenType.easeOutBack : LeanTweenType.easeInBack);
        else
            transform.localScale = scale;
    }
}
