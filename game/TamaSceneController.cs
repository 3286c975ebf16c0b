/*
 * Drives scene start-up. The first visit to each scene, tracked per scene name in PlayerPrefs,
 * plays a timed room presentation before InitScene. Later visits call InitScene at once. InitScene
 * hands control to the tutorial or to the scene state's Init. The remaining static helpers replay
 * the fixik jump-down after a reward, refresh broken parts, hide fixik models, activate the
 * character and open the map popup. IsLevelPresentation stays true from the presentation until the
 * next Awake, and TamaGameManager.Init reads it to skip activating the character a second time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rooms;
using LevelChangerFramework;
using System.Linq;
using System;

public class TamaSceneController : MonoBehaviour
{
    const string IsFirstStartPrefs = "_SCENE_IS_FIRST_START";

    static public TamaSceneController Instance = null;

    const string _leftTop = "ThumbLeftUp";
    const string _leftdown = "ThumbLeftDown";

    [SerializeField]
    Animator _playerAnimator;
    [SerializeField]
    Tamagochi.TamaAbstractPlayerController _anmationController;
    [SerializeField]
    TamaTutorialManager _tutor;
    [SerializeField]
    AbstractSceneState _game;
    [SerializeField]
    RoomMoveController _moveController;
    [SerializeField]
    Animator _fixik;

    [SerializeField]
    List<GameObject> _fixikModels;

    [SerializeField]
    float _levelPresentationMoveTime = 5f;

    [SerializeField]
    public GameObject FireworkPrefab;
    [SerializeField]
    public GameObject FireworkSmallPrefab;

    public static bool IsLevelPresentation = false;

    List<BrokenDetail> _brokenItems = new List<BrokenDetail>();

    public static event System.Action OnCupRefresh;

    /// <summary>
    /// Reading this property has a side effect. The first read for a scene name stores 1 and
    /// returns true; every later read returns false. It must therefore be read only once per load,
    /// as Start does.
    /// </summary>
    bool _isSceneFirstStart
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

    void Awake()
    {
        Instance = this;
        IsLevelPresentation = false;
        // Both lists hold only the objects that exist at Awake and are reused for the rest of the
        // scene.
        _brokenItems = FindObjectsOfType<BrokenDetail>().ToList();
        _roomCups = FindObjectsOfType<RoomCup>().ToList();
    }

    void Start()
    {
        if (_isSceneFirstStart)
        {
            StartCoroutine(LevelPresentation());
        }
        else
        {
            InitScene();
        }
    }

    IEnumerator LevelPresentation()
    {
        IsLevelPresentation = true;
        _brokenItems.ForEach(a =>
        {
            a.RefreshPartStateWithParams(false, true);
        });
        _roomCups.ForEach(a =>
        {
            a.SetState(true);
        });

        RoomGUIController.SetGUIState(false, false);
        _fixik.gameObject.SetActive(false);

        // With the default 5 s move time, the sequence runs as follows: a 1 s pause, the 5 s room
        // tour, a white fade, 0.8 s, the refresh, 3 s, the fixik jumping down, 0.5 s, then 1.5 s
        // before InitScene. That is about 11.8 s in all.
        yield return new WaitForSeconds(1f);
        _moveController.LevelPresentaion(_levelPresentationMoveTime);
        yield return new WaitForSeconds(_levelPresentationMoveTime);

        BlackScreenManager.Show(0.2f, BlackScreenManager.BlackScreenMode.white);

        yield return new WaitForSeconds(0.8f);

        // The broken parts and cups were put into special states for the tour at the start. They
        // are switched back here while the screen is white, before it fades out.
        RefreshBrokenItems();
        _roomCups.ForEach(a =>
        {
            a.SetState(false);
        });

        if (OnCupRefresh != null) OnCupRefresh();
        GiftController.NewGift(true);

        BlackScreenManager.Hide();

        yield return new WaitForSeconds(3f);

        _fixik.gameObject.SetActive(true);
        _fixik.SetTrigger("JumpDown");
        yield return new WaitForSeconds(0.5f);

        // While the tutorial is unfinished, the GUI stays hidden and only a greeting sound plays;
        // InitScene then decides what runs next.
        if (TamaTutorialManager.IsTutorialComplete)
        {
            RoomGUIController.SetGUIState(true, true);
            ActivateTamaCharacterStateController();
        }
        else
        {
            SceneSoundManager.SoundPlayRandom("Привет", 0.5f, false);
        }

        yield return new WaitForSeconds(1.5f);

        InitScene();
    }

    void InitScene()
    {
        // A tutorial left in phaseGoToItem is moved to phaseFreeGame before the completion check
        // below.
        if (TamaTutorialManager.CurrentPhase == TamaTutorialPhase.phaseGoToItem)
        {
            AdvertismentController.DebugMessage("Set tutorial complete");

            TamaTutorialManager.CurrentPhase = TamaTutorialPhase.phaseFreeGame;
        }

        if (!TamaTutorialManager.IsTutorialComplete)
        {
            // In a scene without a tutor manager, the scene state's Init runs even while the
            // tutorial is incomplete.
            if (_tutor != null)
            {
                _tutor.Init();
            }
            else
            {
                _game.Init();
            }
        }
        else
        {
            _game.Init();
        }
    }

    public static void HideFixik()
    {
        Instance._fixikModels.ForEach(a =>
        {
            a.SetActive(false);
        });
    }

    public static void RewardCup(float moveDownDelay)
    {
        Instance.StartCoroutine(Instance.RewardCupFixikAnim(moveDownDelay));
    }

    /// <summary>
    /// Takes moveDownDelay + 3 s in all. The GUI and fixik stay hidden for the delay, and the
    /// character is activated 1 s after the jump. The animator trigger and sound follow 2 s later,
    /// and only when the animation controller reports it can animate.
    /// </summary>
    IEnumerator RewardCupFixikAnim(float moveDownDelay)
    {
        RoomGUIController.SetGUIState(false, false);
        _fixik.gameObject.SetActive(false);
        yield return new WaitForSeconds(moveDownDelay);

        _fixik.gameObject.SetActive(true);
        _fixik.SetTrigger("JumpDown");
        yield return new WaitForSeconds(1f);

        ActivateTamaCharacterStateController();
        RoomGUIController.SetGUIState(true, true);

        yield return new WaitForSeconds(2f);

        if (_anmationController.CanAnimate)
        {
            _playerAnimator.SetTrigger(_leftdown);
            SceneSoundManager.SoundPlayRandom("Давай играть", 0f, false);
        }

        // Uses the same ad condition as TamaGameManager.Init: AMRichMediaShow is skipped when an
        // ad was shown on the last load.
        if (!LevelManager.IsAdShowedOnLastLoad)
        {
            CytaVanSdkBinding.Instance.AMRichMediaShow(string.Empty);
        }
    }

    public static void RefreshBrokenItems()
    {
        Instance._brokenItems.ForEach(a =>
        {
            a.RefreshPartState();
        });
    }

    public static void ActivateTamaCharacterStateController()
    {
        if (Tamagochi.TamaCharacterStateController.instance != null)
        {
            Tamagochi.TamaCharacterStateController.instance.Activate();
        }

        // Without a controller instance the pet greets as in its default mood.
        if (Tamagochi.TamaCharacterStateController.instance != null && Tamagochi.TamaCharacterStateController.instance.GetCurrentState() ==
            Tamagochi.TamaCharacterStateController.CharacterState.Bolt)
        {
            SceneSoundManager.SoundPlayRandom("Нехватает энергии", 0.2f, false);
        }
        else
        {
            SceneSoundManager.SoundPlayRandom("Привет", 0.5f, false);
        }
    }

    public static List<BrokenDetail> GetListBrokenDetails()
    {
        // Returns the list instance itself, so any change a caller makes also changes what
        // RefreshBrokenItems iterates.
        return Instance._brokenItems;
    }

    public static void OpenMapOnMiniGameChoose(LevelChangerFramework.LevelID level)
    {
        MapScrollStartManager.LevelToScroll = level;
        Instance.StartCoroutine(Instance.MapOnMiniGameChoose());
    }

    /// <summary>
    /// The caller has already set LevelToScroll. This waits 0.6 s after hiding the current popup
    /// and clears the repair detail, so the map opens without a repair target.
    /// </summary>
    IEnumerator MapOnMiniGameChoose()
    {
        PopupManager.HidePopup();
        yield return new WaitForSeconds(0.6f);
        MapScrollStartManager.CurrentRepairDetail = RoomRepairedDetail.none;
        PopupManager.ShowPopup(PopupType.Map);
    }

    List<RoomCup> _roomCups = new List<RoomCup>();
}
