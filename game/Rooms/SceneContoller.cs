/*
 * Runs a room scene's startup sequence. It places the room at the waypoint for any pending cup
 * reward, then plays either a first-visit intro (white flash, gift reveal, character jump-in, GUI
 * pop-in) or a plain init, greets with a sound chosen by the pet's mood, and at most once per
 * whole day shows the daily bonus and breaks items. OnRoomInit fires before OnRewardCup. The
 * static Instance is set in Awake, and the static helpers NewGift and GetListBrokenDetails depend
 * on it. The last bonus time is cached statically and persisted in PlayerPrefs as DateTime binary.
 */
using Rooms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tamagochi;
using UnityEngine;

namespace Rooms
{
    public class SceneContoller : MonoBehaviour
    {
        /// <summary>
        /// The loaded scene name is prefixed to this suffix, so the first-start flag is stored per
        /// scene.
        /// </summary>
        private const string IsFirstStartPrefs = "_SCENE_IS_FIRST_START";
        private const string LastBonusTimeName = "BONUSTIME";

        private static bool _isRuntimeFirstStart = true;
        /// <summary>
        /// The first read for a scene name stores 1 and returns true, and every later read returns
        /// false, so Start reads it exactly once.
        /// </summary>
        private bool _isFirstStart
        {
            get
            {
                if (PlayerPrefs.GetInt(Application.loadedLevelName + IsFirstStartPrefs, 0) == 0)
                {
                    PlayerPrefs.SetInt(Application.loadedLevelName + IsFirstStartPrefs, 1);
                    return true;
                }

                return false;
            }
        }

        [SerializeField] private float _moveTime = 3.8f;
        [SerializeField] private LevelChangerFramework.LevelID _level;
        [SerializeField] private Animator _fixik;
        [SerializeField] private GameObject _giftButton;
        [SerializeField] private GameObject _mapButton;
        [SerializeField] private List<Transform> _guiElements;
        [SerializeField] private GoToRepairItemButton _goToItemButton;

        [SerializeField] public GameObject FireworkPrefab;
        [SerializeField] private List<Transform> _roomsWp;
        [SerializeField] private Transform _room;

        private List<BrokenDetail> _brokenDetails = new List<BrokenDetail>();
        public static SceneContoller Instance;
        public static RoomRepairedDetailData ItemData;

        public static event System.Action OnEndFirstStart;
        public static event System.Action OnRoomInit;

        private void Awake()
        {
            Instance = this;
            _brokenDetails = FindObjectsOfType<BrokenDetail>().ToList();
        }

        IEnumerator Start()
        {
            // A scene outside the three cases leaves cupToReward at 0. The value indexes _roomsWp,
            // so the list needs more entries than the largest reward count.
            int cupToReward = 0;
            switch (LevelChangerFramework.LevelDictionary.GetIDByName(Application.loadedLevelName))
            {
                case LevelChangerFramework.LevelID.MainScene:
                    cupToReward = GlobalValues.CupToReward_MainScreen;
                    break;
                case LevelChangerFramework.LevelID.ShipScene:
                    cupToReward = GlobalValues.CupToReward_Ship;
                    break;
                case LevelChangerFramework.LevelID.DeviceScene:
                    cupToReward = GlobalValues.CupToReward_Devices;
                    break;
            }
            _room.position = _roomsWp[cupToReward].position;
            // All pending rewards are cleared once any scene consumes its own, and the local copy
            // is still passed to OnRewardCup at the end.
            GlobalValues.CupToReward_MainScreen = 0;
            GlobalValues.CupToReward_Ship = 0;
            GlobalValues.CupToReward_Devices = 0;


            if (_isFirstStart)
            {
                RoomMoveController.FixikAnimationState(true);
                // GUI starts at zero scale and is grown back by the tween below.
                _guiElements.ForEach(a => a.localScale = Vector3.zero);
                _brokenDetails.ForEach(a => a.RefreshPartStateWithParams(false, true));
                _fixik.gameObject.SetActive(false);


                yield return new WaitForSeconds(1f);

                yield return new WaitForSeconds(_moveTime);

                // With the default _moveTime of 3.8, the flash starts 4.8 s after Start and hides
                // 0.8 s later.
                BlackScreenManager.Show(0.2f, BlackScreenManager.BlackScreenMode.white);
                yield return new WaitForSeconds(0.8f);
                BlackScreenManager.Hide();

                ShowGift(true);
                if (OnRoomInit != null)
                {
                    OnRoomInit();
                }

                yield return new WaitForSeconds(3f);

                _fixik.gameObject.SetActive(true);
                _fixik.SetTrigger("JumpDown");

                yield return new WaitForSeconds(0.5f);
                // easeOutBack overshoots past 1 before settling. Only x and y scale, and z stays
                // 1.
                LeanTween.value(this.gameObject, 0f, 1f, 0.3f)
                    .setEase(LeanTweenType.easeOutBack)
                    .setOnUpdate((float scale) =>
                    {
                        _guiElements.ForEach(a => a.localScale = new Vector3(scale, scale, 1F));
                    });

                yield return new WaitForSeconds(0.5f);
                RoomMoveController.FixikAnimationState(false);
            }
            else
            {
                ShowGift(false);
                if (OnRoomInit != null)
                {
                    OnRoomInit();
                }
            }

            if (TamaCharacterStateController.instance != null)
            {
                // Activate subscribes the mood controller and evaluates energy once, so the mood
                // check below sees a current state.
                TamaCharacterStateController.instance.Activate();
            }

            // Without a controller instance the pet greets as in its default mood.
            if (TamaCharacterStateController.instance != null && TamaCharacterStateController.instance.GetCurrentState() == TamaCharacterStateController.CharacterState.Bolt)
            {
                SceneSoundManager.SoundPlayRandom("Нехватает энергии", 0.2f);
            }
            else
            {
                SceneSoundManager.SoundPlayRandom("Привет", 0.2f);
            }

            yield return new WaitForSeconds(1f);

            // A missing key parses "0", which gives DateTime.FromBinary(0). That is year 1, so the
            // first comparison shows whole days elapsed.
            SceneContoller._cachedTime = DateTime.FromBinary(Int64.Parse(PlayerPrefs.GetString(LastBonusTimeName, "0")));
            // Short-circuit evaluation means IsTimeToBonus, which also records the new time, is
            // not called while GlobalValues.IsFirstStart is true.
            if (!GlobalValues.IsFirstStart && IsTimeToBonus())
            {
                PopupManager.ShowPopup(PopupType.DailyBonus);
                BrokeItems();
            }
            if (OnRewardCup != null)
            {
                OnRewardCup(cupToReward);
            }
        }

        /// <summary>
        /// Maps the loaded scene to one fixed detail, with TableBabyMonitor for any other scene.
        /// </summary>
        private RoomRepairedDetail GetItemToMove()
        {
            switch (LevelChangerFramework.LevelDictionary.GetIDByName(Application.loadedLevelName))
            {
                case LevelChangerFramework.LevelID.MainScene:
                    return RoomRepairedDetail.TablePendulum;
                case LevelChangerFramework.LevelID.ShipScene:
                    return RoomRepairedDetail.ShipMap;
                case LevelChangerFramework.LevelID.DeviceScene:
                    return RoomRepairedDetail.DeviceLamp1;
                default:
                    return RoomRepairedDetail.TableBabyMonitor;
            }
        }

        private void ShowGift(bool isAnimated)
        {

            // The first locked item of this level, in dictionary order, becomes the gift. When
            // none is left, the gift button gives way to the map button.
            ItemData = RoomRepairedDetailDictionary.Items.FirstOrDefault(a => a.Level == _level && !a.Unlocked);
            if (ItemData != null)
            {
                _brokenDetails.FindAll(a => a.RepairedDetail == ItemData).ToList().ForEach(a => a.ShowGift(isAnimated));
            }
            else
            {
                _giftButton.SetActive(false);
                _mapButton.SetActive(true);
            }
        }

        /// <summary>
        /// Hides the gift on the current item, then selects and animates the next locked item. It
        /// needs Awake to have set Instance.
        /// </summary>
        public static void NewGift()
        {
            Instance._brokenDetails.FindAll(a => a.RepairedDetail == ItemData)
                .ToList().ForEach(a => a.HideGift());
            Instance.ShowGift(true);
        }

        public static List<BrokenDetail> GetListBrokenDetails()
        {
            return Instance._brokenDetails;
        }

        private static DateTime _cachedTime;

        /// <summary>
        /// The getter returns only the cache filled in Start, while the setter also writes
        /// PlayerPrefs.
        /// </summary>
        public static DateTime LastBonusTime
        {
            get { return _cachedTime; }
            set
            {
                _cachedTime = value;
                PlayerPrefs.SetString(LastBonusTimeName, _cachedTime.ToBinary().ToString());
            }
        }

        private bool IsTimeToBonus()
        {
            var nowTime = DateTime.Now;
            // TimeSpan.Days counts whole days only. For example, 23 h 59 m gives 0 and no bonus,
            // while 25 h gives 1, grants the bonus and resets the time to now.
            if ((nowTime - LastBonusTime).Days > 0)
            {
                LastBonusTime = DateTime.Now;
                return true;
            }

            return false;
        }

        private void BrokeItems()
        {
            // The target is half the unlocked items (integer division) minus those already broken,
            // clamped to 0..15. For example, 9 unlocked with 1 broken gives 4 - 1 = 3 breaks. The
            // target never exceeds the number of unbroken items, and each pick is removed from the
            // pool so no item is chosen twice.
            int brokenCount = Mathf.Clamp((RoomRepairedDetailDictionary.Items.Where(a => a.Unlocked).Count() / 2) - RoomRepairedDetailDictionary.Items.Where(a => a.Unlocked && a.Broken).Count(),0,15);
            var unbrokenItems = RoomRepairedDetailDictionary.Items.Where(a => a.Unlocked && !a.Broken).ToList();
            for (int i = 0; i < brokenCount; i++)
            {
                // The integer Random.Range excludes the upper bound, so the index is always valid.
                int index = UnityEngine.Random.Range(0, unbrokenItems.Count);
                unbrokenItems[index].Broken = true;
                unbrokenItems.RemoveAt(index);
            }
        }

        public static event Action<int> OnRewardCup;
    }
}
