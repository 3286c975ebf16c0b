/*
 * Supplies the serialized PopupGameOverShowState as the popup's state for showing.
 */
using UnityEngine;

namespace PopupFramework
{
    public class GameOverShowContainer : AbstractPopupStateContainer
    {
        [SerializeField]
        private PopupGameOverShowState _state;
        
        public override FSMState<PopupWindow, PopupWindow.State> State
        {
            get { return _state; }
        }
    }
}
