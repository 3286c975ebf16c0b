/*
 * Hides the current popup when its tk2dUIItem is clicked, listening only while the component is
 * enabled.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dUIItem), typeof(BoxCollider))]
public class PopupHideButton : MonoBehaviour
{
  [SerializeField]
  private tk2dUIItem _uiItem;
  
  #region Regular functions  

  private void OnEnable()
  {
    _uiItem.OnClick += ClickHandler;
  }

  private void OnDisable()
  {
    _uiItem.OnClick -= ClickHandler;
  }
  
  private void ClickHandler()
  {
    PopupManager.HidePopup();
  }

  #endregion
}
