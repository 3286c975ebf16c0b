/*
 * Adds nothing, so its State is a new PopupDefaultShowState on each read.
 */
using UnityEngine;

namespace PopupFramework
{
  public class DefaultHideContainer : AbstractPopupStateContainer
  {
  }
}
