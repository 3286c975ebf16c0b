/*
 * A repair button in the interaction popup. Init makes it clickable only when the repair is
 * affordable. A click repairs through the popup controller, then swaps the button for the _tydysh
 * object.
 */
using UnityEngine;

namespace Rooms {
    /// <summary>
    /// Кнопка на попапе взаимодействия, по которой повторно ремонтируем деталь.
    /// </summary>
    public class RepairDetailsButton : AbstractGUIButton {
        /////////////////////////////////////////////////////////////
        #region Private Serialize Fields

        [SerializeField] private RepairDetailsConroller _windowController;
        [SerializeField] private GameObject _tydysh;

        #endregion

        /////////////////////////////////////////////////////////////
        public void Init(bool isActive) {
            // The collider decides whether clicks reach OnClickHandler.
            if (isActive) {
                GetComponent<Collider>().enabled = true;
            }
            else {
                GetComponent<Collider>().enabled = false;
            }
        }

        /// <summary>
        /// The button shrinks over 0.2 seconds, and _tydysh grows after the same 0.2-second delay,
        /// so the shrink ends as the pop starts. The collider is then turned off, so a second click
        /// cannot repeat the repair.
        /// </summary>
        protected override void OnClickHandler() {
            _windowController.RepairComplite();
            LeanTween.scale(gameObject, Vector3.zero, 0.2f).setEase(LeanTweenType.easeInBack);
            LeanTween.scale(_tydysh, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBack).setDelay(0.2f);
            GetComponent<Collider>().enabled = false;
        }
    }
}
