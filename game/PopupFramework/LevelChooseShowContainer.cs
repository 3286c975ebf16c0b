/*
 * Supplies the inspector-configured PopupLevelChooseShowState, returning the same serialized
 * instance each time State is read.
 */
using UnityEngine;

namespace PopupFramework
{
  public class LevelChooseShowContainer : AbstractPopupStateContainer
  {
    [SerializeField]
    private PopupLevelChooseShowState _state;

    public override FSMState<PopupWindow, PopupWindow.State> State
    {
      get
      {
        return _state;
      }
    }
  }
}
