/*
 * Button that opens its configured popup type through PopupManager when clicked; ignored while
 * another popup is open.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dUIItem), typeof(BoxCollider))]
public class PopupShowButton : AbstractGUIButton
{
  [SerializeField]
  private PopupType _showType;
  
  #region Regular functions  

  protected override void OnClickHandler()
  {
    PopupManager.ShowPopup(_showType);
  }

  #endregion
}
