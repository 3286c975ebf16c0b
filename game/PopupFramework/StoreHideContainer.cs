/*
 * Supplies the inspector-configured PopupStoreHideState, the same serialized instance on every
 * read.
 */
using UnityEngine;

namespace PopupFramework
{
  public class StoreHideContainer : AbstractPopupStateContainer
  {
    [SerializeField]
    private PopupStoreHideState _state;

    public override FSMState<PopupWindow, PopupWindow.State> State
    {
      get
      {
        return _state;
      }
    }
  }
}
