using Assets.Scripts.Com;

/// <summary>
/// A tk2d button inside a ScrollableArea. SetActive(false) unhooks the button's touch events, so a
/// click during a drag never reaches ButtonAction; SetActive(true) hooks them again.
/// </summary>
public class ScrollableAreaButton : AbstractButton
{
    public void SetActive(bool isActive)
    {
        // Unhooking first keeps the events hooked at most once.
        base.OnDisable();
        if (isActive && enabled && gameObject.activeInHierarchy)
            base.OnEnable();
    }
}
