/*
 * Steps the player through the tutorial phases and stores the current phase in PlayerPrefs, so it
 * survives restarts. Init restarts an unfinished tutorial at its first body phase, then finds that
 * phase's configured action and starts it. TutorialPhaseComplete raises an event, closes the
 * action, hides the pointer gesture and advances the phase. The static members reach the scene
 * through Instance, which Awake sets, so that component must have awoken first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TamaTutorialManager : AbstractSceneState
{
    #region fields
    public static event Action<TamaTutorialPhase> OnTutorialPhaseComplete;

    private const string TutorPhasePrefsName = "TAMA_TUTOR_PHASE";

    public static TamaTutorialManager Instance;
    private static TamaTutorialPhaseData _currentPhaseData;

    [SerializeField]
    private List<TamaTutorialPhaseData> _phases;
    [SerializeField]
    private GameObject _tutorialGesture;

    private static int _currentPhase
    {
        get
        {
            // Returns 0 when nothing has been stored yet.
            return PlayerPrefs.GetInt(TutorPhasePrefsName, 0);
        }
        set
        {
            PlayerPrefs.SetInt(TutorPhasePrefsName, value);
        }
    }

    public static TamaTutorialPhase CurrentPhase
    {
        get { return (TamaTutorialPhase)_currentPhase;}
        set {_currentPhase = (int)value;}
    }

    public static bool IsTutorialComplete
    {
        // The tutorial counts as done only once the stored phase reaches phaseFreeGame.
        get { return CurrentPhase == TamaTutorialPhase.phaseFreeGame; }
    }

    #endregion

    #region Methods

    private void Awake()
    {
        Instance = this;
    }

    public override void Init()
    {
        if (!IsTutorialComplete)
        {
            // An unfinished tutorial always resumes at phaseNolikBody, not at the stored phase.
            CurrentPhase = TamaTutorialPhase.phaseNolikBody;
        }

        RoomGUIController.SetGUIState(false, false);
        InitCurrentPhase();
        TamaSceneController.RefreshBrokenItems();
    }

    public static void InitCurrentPhase()
    {
        // Takes the first entry for the phase. If none is configured, nothing starts and the
        // stored data becomes null.
        _currentPhaseData = Instance._phases.FirstOrDefault(a => a.Phase == CurrentPhase);
        if (_currentPhaseData != null)
        {
            _currentPhaseData.TutorAction.Init();
        }
    }

    public static void TutorialGestureShow(Vector3 newPos)
    {
        Instance._tutorialGesture.SetActive(true);
        Instance._tutorialGesture.transform.position = newPos;
    }

    public static void TutorialGestureHide()
    {
        Instance._tutorialGesture.SetActive(false);
    }

    public static void TutorialPhaseComplete()
    {
        if (OnTutorialPhaseComplete != null)
        {
            // Listeners receive the phase that just finished, before the counter moves.
            OnTutorialPhaseComplete(CurrentPhase);
        }
        // Marks the action complete, so a gesture it has not yet shown stays hidden.
        _currentPhaseData.TutorAction.SetComplete();
        TutorialGestureHide();
        // Stops advancing at the free-game phase (7). The next step starts only if the new phase
        // is not the free-game phase.
        if (_currentPhase < (int)TamaTutorialPhase.phaseFreeGame)
        {
            _currentPhase ++;
            if (!IsTutorialComplete)
            {
                InitCurrentPhase();
            }
        }
    }
    #endregion
}

[Serializable]
public class TamaTutorialPhaseData
{
    public TamaTutorialPhase Phase;
    public TamaTutorialPhaseAction TutorAction;
}
