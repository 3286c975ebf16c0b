/*
 * Supplies the inspector-configured PopupLevelChooseHideState, returning the same serialized
 * instance each time State is read.
 */
using UnityEngine;

namespace PopupFramework
{
  public class LevelChooseHideContainer : AbstractPopupStateContainer
  {
    [SerializeField]
    private PopupLevelChooseHideState _state;

    public override FSMState<PopupWindow, PopupWindow.State> State
    {
      get
      {
        return _state;
      }
    }
  }
}
