/*
 * Supplies the PopupDefaultShowState configured in the inspector, returning that same serialized
 * instance on every read.
 */
using UnityEngine;

using PopupFramework;

namespace PopupFramework
{
  public class DefaultShowContainer : AbstractPopupStateContainer
  {
    [SerializeField]
    private PopupDefaultShowState _showState;

    public override FSMState<PopupWindow, PopupWindow.State> State
    {
      get
      {
        return _showState;
      }
    }
  }
}
