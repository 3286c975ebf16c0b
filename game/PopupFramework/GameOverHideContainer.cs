/*
 * Supplies the serialized PopupGameOverHideState as the popup's state for hiding.
 */
using UnityEngine;

namespace PopupFramework
{
    public class GameOverHideContainer : AbstractPopupStateContainer
    {
        [SerializeField]
        private PopupGameOverHideState _state;
        
        public override FSMState<PopupWindow, PopupWindow.State> State
        {
            get { return _state; }
        }
    }
}
