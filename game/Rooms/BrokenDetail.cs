/*
 * A tappable broken or locked item in a room. RefreshPartState reads its stored state and switches
 * the visuals and colliders. A tap either starts the repair mini-game or opens the map. Gift
 * events from GiftController, filtered by Part, refresh the item, and an unlock also turns off the
 * Fixik collider and spawns a firework.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Com.Game;
using UnityEngine;

namespace Rooms {
    /// <summary>
    /// Репаработы в Тамагочи
    /// </summary>
    public class BrokenDetail : AbstractGUIButton {
        #region Constant/Static Fields and Properties

        /// <summary>
        /// Part identifies this item; every event handler compares it to decide whether an event is
        /// for this item.
        /// </summary>
        [SerializeField] public RoomRepairedDetail Part;
        private const string IsBrokenAnimatorState = "IsBroken";

        /// <summary>
        /// A static part shared across scenes; RepairDetailsConroller reads it in Awake to find the
        /// detail to repair.
        /// </summary>
        public static RoomRepairedDetail _cachedPart;
        #endregion

        /////////////////////////////////////////////////////////////

        #region Serialize Fields

        [SerializeField] private GameObject _item;
        /// <summary>
        /// Repair icon shown only while the item is unlocked and broken.
        /// </summary>
        [SerializeField] private GameObject _repairIcon;
        /// <summary>
        /// Outline shown only while the item is locked.
        /// </summary>
        [SerializeField] private GameObject _contour;
        /// <summary>
        /// Shows the energy price to unlock.
        /// </summary>
        [SerializeField] private tk2dTextMesh _price;
        /// <summary>
        /// Optional; when set, it receives the broken state in Refresh.
        /// </summary>
        [SerializeField] private AbstractRepairItemAnim _anims;
        /// <summary>
        /// Parent transform for the firework spawned after an unlock.
        /// </summary>
        [SerializeField] private Transform _fireworkWP;

        #endregion Serialize Fields

        #region Delegates and Events

        private static event Action OnRepairSuccesses;

        #endregion Delegates and Events

        #region Private and Protected Fields

        /// <summary>
        /// All colliders on this object, captured in Awake and switched together.
        /// </summary>
        private List<Collider> _colliders;
        /// <summary>
        /// Optional Animator on _item, driven by the IsBroken bool.
        /// </summary>
        private Animator _animator;

        #endregion Private and Protected Fields

        #region Properties

        /// <summary>
        /// Copies of the stored state, updated only by RefreshPartState and read by the click
        /// handler.
        /// </summary>
        public bool IsBroken;
        public bool IsUnlocked;

        /// <summary>
        /// Looks the data up by Part on first use, so the value is available even if Awake has not
        /// run yet.
        /// </summary>
        public RoomRepairedDetailData RepairedDetail {
            get {
                if (_repairedDetail == null) { _repairedDetail = RoomRepairedDetailDictionary.FindDetailByEnum(Part); }
                return _repairedDetail;
            }
        }

        #endregion Properties

        #region Fields

        private RoomRepairedDetailData _repairedDetail;

        #endregion Fields

        #region Private Methods

        protected override void OnEnable() {
            base.OnEnable();
            GiftController.OnGiftShow += GiftShow;
            GiftController.OnUnlockItem += CheckUnlock;
        }

        protected override void OnDisable() {
            base.OnDisable();
            GiftController.OnGiftShow -= GiftShow;
            GiftController.OnUnlockItem -= CheckUnlock;
        }

        private void Awake() {
            // Looked up in Awake too, so the data reference is ready before the first refresh.
            _repairedDetail = RoomRepairedDetailDictionary.FindDetailByEnum(Part);

            _colliders = GetComponents<Collider>().ToList();
            // Colliders start off and stay off until Refresh decides whether the item can be
            // tapped.
            _colliders.ForEach(a => a.enabled = false);
            _animator = _item.GetComponent<Animator>();
        }

        /// <summary>
        /// Copies the stored broken and unlocked flags into the public fields before refreshing, so
        /// a later tap acts on the current state.
        /// </summary>
        public void RefreshPartState() {
            IsBroken = RepairedDetail.Broken;
            IsUnlocked = RepairedDetail.Unlocked;
            Refresh(IsBroken, IsUnlocked);
        }

        /// <summary>
        /// Refreshes the visuals with the given flags but leaves IsBroken and IsUnlocked unchanged.
        /// </summary>
        public void RefreshPartStateWithParams(bool isBroken, bool isUnlocked) {
            Refresh(isBroken, isUnlocked);
        }

        /// <summary>
        /// An unlocked, broken item shows the repair icon and is tappable. An unlocked, repaired
        /// item is not tappable. A locked item shows its outline and price and is always tappable.
        /// </summary>
        private void Refresh(bool isBroken, bool isUnlocked) {
            _item.SetActive(isUnlocked);
            if (isUnlocked) {
                _contour.SetActive(false);
                _repairIcon.SetActive(isBroken);
                _colliders.ForEach(a => a.enabled = isBroken);
                if (_animator != null) { _animator.SetBool(IsBrokenAnimatorState, isBroken); }
                if (_anims != null) { _anims.SetBrokenState(isBroken); }
            }
            else {
                _contour.SetActive(true);
                // The label shows the energy part of the unlock price.
                _price.text = RepairedDetail.Price.Energy.ToString();
                _colliders.ForEach(a => { a.enabled = true; });
                _repairIcon.SetActive(false);
            }
        }

        public void ShowGift(bool isAnimated) {
            RefreshPartState();
        }

        /// <summary>
        /// Disables the Fixik collider, shows the unlocked state, then plays a sound and a firework
        /// after 2.5 seconds via Invoke by name.
        /// </summary>
        public void HideGift() {
            FixikCollider.EnableCollider = false;
            RefreshPartState();
            Invoke("FireworkShow", 2.5f);
        }

        /// <summary>
        /// Gift events carry a part, and only the matching item reacts.
        /// </summary>
        private void GiftShow(RoomRepairedDetail part) {
            if (Part == part) {
                ShowGift(true);
            }
        }

        private void CheckUnlock(RoomRepairedDetail part) {
            if (Part == part) {
                HideGift();
            }
        }

        /// <summary>
        /// A tap first advances the tutorial if it is waiting on this step. An unlocked item stores
        /// the current level as the return point, records the part for the repair mini-game and
        /// loads it. A locked item opens the map with this part selected, but only once the
        /// tutorial is complete.
        /// </summary>
        protected override void OnClickHandler() {
            if (TamaTutorialManager.CurrentPhase == TamaTutorialPhase.phaseGoToItem) { TamaTutorialManager.TutorialPhaseComplete(); }
            if (IsUnlocked) {
                MiniGameAvailabilityButton.LevelToBack = LevelChangerFramework.LevelDictionary.GetIDByName(Application.loadedLevelName);
                RepairMiniGameController.LevelToBack = LevelChangerFramework.LevelDictionary.GetIDByName(
                    Application.loadedLevelName);
                RepairMiniGameController.Item = Part;
                TamaGameManager.ItemToRepair = Part;
                LevelManager.LoadLevel(LevelChangerFramework.LevelID.RepairMiniGame, false);
            }
            else {
                if (TamaTutorialManager.IsTutorialComplete) {
                    PopupManager.ShowPopup(PopupType.Map);
                    MapScrollStartManager.CurrentRepairDetail = Part;
                }
            }
        }

        /// <summary>
        /// Spawns the scene's firework prefab at _fireworkWP with zero local offset, after a random
        /// voice line.
        /// </summary>
        private void FireworkShow() {
            SceneSoundManager.SoundPlayRandom("Опять чтото сломалось", 0.2f, false);
            var firework = Instantiate(TamaSceneController.Instance.FireworkPrefab);
            firework.transform.parent = _fireworkWP;
            firework.transform.localPosition = Vector3.zero;
        }


        #endregion Private Methods
    }
}
