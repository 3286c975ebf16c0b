/*
 * Runs the repair popup. On Awake it reads the part stored in BrokenDetail._cachedPart and shows
 * its repair price. It enables the pay button only if there is enough energy, and builds the
 * window and the repair-item prefab. RepairComplite, called by the button, spends the energy,
 * marks the detail repaired, locks the close button, plays the item animation and raises
 * OnRepairSuccesses.
 */
using System;
using UnityEngine;

namespace Rooms {
    /// <summary>
    /// Класс контроллера деталей ремонта. он же класс конроллера попапа
    /// </summary>
    public class RepairDetailsConroller : MonoBehaviour {
        #region Static Fields and Constants

        /// <summary>
        /// Raised after every successful repair, once the data has changed.
        /// </summary>
        public static event Action OnRepairSuccesses;

        #endregion Static Fields and Constants
        [SerializeField] private RepairDetailsButton _buttonPrice;
        [SerializeField] private tk2dTextMesh _buttonPriceLabel;
        [SerializeField] private Transform _repairedDetailParent;
        [SerializeField] private Collider _closePopupButton;

        private RoomRepairedDetailData _repairedDetail;
        private RepairDetailsAnimConroller _animController;

        private void Awake() {
            // BrokenDetail._cachedPart must already hold the part when the popup wakes, or the
            // wrong detail is loaded.
            _repairedDetail = RoomRepairedDetailDictionary.FindDetailByEnum(BrokenDetail._cachedPart);
            _buttonPriceLabel.text = _repairedDetail.RepairPrice.ToString();
            // Equality counts as enough, so with 5 energy and price 5 the button is active.
            _buttonPrice.Init(GlobalValues.Energy >= _repairedDetail.RepairPrice);

            // The window prefab depends on which scene the item belongs to.
            var window = Instantiate(GetWindowPrefab()) as GameObject;
            window.transform.parent = transform;
            window.transform.localScale = Vector3.one;
            window.transform.localPosition = Vector3.zero;

            // The repair item comes from the detail's own resource path and must carry a
            // RepairDetailsAnimConroller for RepairComplite.
            var repairItem = Instantiate(Resources.Load(_repairedDetail.RepairResourcesPath)) as GameObject;
            repairItem.transform.parent = _repairedDetailParent;
            repairItem.transform.localScale = Vector3.one;
            repairItem.transform.localPosition = Vector3.zero;
            _animController = repairItem.GetComponent<RepairDetailsAnimConroller>();
        }

        /// <summary>
        /// Takes the price from energy with no second check; the button's Init decides beforehand
        /// whether this can be reached.
        /// </summary>
        public void RepairComplite() {
            GlobalValues.Energy -= _repairedDetail.RepairPrice;
            _repairedDetail.Broken = false;
            // Turning off the close button's collider stops the popup from closing while the
            // repair animation plays.
            _closePopupButton.enabled = false;
            _animController.StartAnim();
            if (OnRepairSuccesses != null) {
                OnRepairSuccesses();
            }
        }

        /// <summary>
        /// Maps the item's level to a window prefab. The main scene and any unlisted level both use
        /// the table window.
        /// </summary>
        private UnityEngine.Object GetWindowPrefab() {
            switch (SceneContoller.ItemData.Level) {

                case LevelChangerFramework.LevelID.MainScene:
                    return Resources.Load("Popups/RepairItems/_Windows/TableWindow");
                case LevelChangerFramework.LevelID.ShipScene:
                    return Resources.Load("Popups/RepairItems/_Windows/ShipWindow");
                case LevelChangerFramework.LevelID.DeviceScene:
                    return Resources.Load("Popups/RepairItems/_Windows/DeviceWindow");
                default:
                    return Resources.Load("Popups/RepairItems/_Windows/TableWindow");
            }
        }
    }
}
