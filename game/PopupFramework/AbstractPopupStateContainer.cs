/*
 * Component that supplies a popup FSM state; the base version returns a fresh
 * PopupDefaultShowState on every read.
 */
using UnityEngine;

using PopupFramework;

namespace PopupFramework
{
  public abstract class AbstractPopupStateContainer : MonoBehaviour
  {
    public virtual FSMState<PopupWindow, PopupWindow.State> State
    {
      get
      {
        return new PopupDefaultShowState();
      }
    }
  }
}
