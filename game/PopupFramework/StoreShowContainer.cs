/*
 * Supplies the inspector-configured PopupStoreShowState, the same serialized instance on every
 * read.
 */
using UnityEngine;

namespace PopupFramework
{
  public class StoreShowContainer : AbstractPopupStateContainer
  {
    [SerializeField]
    private PopupStoreShowState _state;

    public override FSMState<PopupWindow, PopupWindow.State> State
    {
      get
      {
        return _state;
      }
    }
  }
}
