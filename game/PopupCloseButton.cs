/*
 * Close button that hides the current popup and disables its own collider on click, so repeated
 * taps do nothing; the collider comes back when PopupManager reports that a popup has finished
 * showing.
 */
using UnityEngine;

public class PopupCloseButton : AbstractGUIButton
{
  protected override void OnEnable()
  {
    base.OnEnable();

    PopupManager.OnPopupShow += ColliderEnable;
  }

  protected override void OnDisable()
  {
    base.OnDisable();

    PopupManager.OnPopupShow -= ColliderEnable;
  }

  private void Awake()
  {
    if (!TamaTutorialManager.IsTutorialComplete)
      gameObject.SetActive(false);
  }

  private void ColliderEnable()
  {
    GetComponent<Collider>().enabled = true;
  }

  protected override void OnClickHandler()
  {
    GetComponent<Collider>().enabled = false;

    PopupManager.HidePopup();
  }
}
