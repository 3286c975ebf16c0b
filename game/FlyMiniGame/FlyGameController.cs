/*
 * Central controller of the fly mini-game. It starts the run when the doors open, or at once if
 * the door controller is not initialised, then counts meters, raises the speed, and keeps health,
 * keys, energy and cups in GlobalValues. StartGame starts the meter coroutine and background
 * scroll, then shows the tutorial or calls ActivateSpawn directly. ActivateSpawn starts the
 * spawners, marks the game active and schedules UpdateTiming. Other components reach it through
 * the static instance set in Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ProgressBarFramework;
using ScriptableObjects.Cup;
using TutorialFramework;
using UnityEngine;

namespace FlyMiniGame
{
    public class FlyGameController : AbstractMiniGameController
    {
        //Fields
        public static FlyGameController instance;
        /// <summary>
        /// Read by the player controller to allow moves. It is set in ActivateSpawn and
        /// ResetGameDelay and cleared in StopGame.
        /// </summary>
        public bool IsGameActive = false;

        [SerializeField] private PlayerParams _playerParams;
        /// <summary>
        /// SpawnParams returns a struct copy, so only this controller changes the live Speed.
        /// </summary>
        [SerializeField] protected GlobalSpawnParams _globalSpawnParams;
        [SerializeField] private RunnerLine[] _gameLines;
        [SerializeField] private AbstractSpawner _spawner;
        [SerializeField] private AbstractSpawner _bgSpawner;
        [SerializeField] protected FlyBackgroundScroller _backgroundScroller;
        [SerializeField] protected AbstractTutorial _tutorial;
        [SerializeField] protected CupHolder _cupHolder;
        [SerializeField] protected AbstractProgressBar _cupProgressBar;
        [SerializeField] protected float _metersUpdateRate = 1f;

        /// <summary>
        /// Empty default delegates let these events be raised without null checks.
        /// </summary>
        public event Action OnMetersIncreased = delegate { };
        public event Action OnEnergyMultiplierUpdated = delegate { };

        //Properties
        public GlobalSpawnParams SpawnParams
        {
            get { return _globalSpawnParams; }
        }

        public int Meters { get; protected set; }

        public int EnergyMultiplier{ get; protected set; }
        
        public RunnerLine[] GetRunnerLines()
        {
            return _gameLines;
        }

        private float _gameTime = 0;
        /// <summary>
        /// Meters left before the energy multiplier rises; counted down per meter and reset to 100.
        /// </summary>
        private int _metersToUpdateEnergy = 100;
        protected int _currentCup;
        protected int _currentCupGoal;
        /// <summary>
        /// Only ever set to true, so each controller instance awards at most one cup.
        /// </summary>
        private bool _isCupEarmed;
        
        #region Unity Methods

        protected override void Init()
        {
            // Health is raised by 100 at every Init, on top of whatever the global health already
            // holds.
            BrokeItemController.StartMiniGame();
            
            AddHealth(100);
            instance = this;
            // Gives the player its sideways speed before any input arrives.
            _playerParams.PlayerScr.SetSpeed(_playerParams.SideSpeed);
            EnergyMultiplier = 1;
            // Without an initialised door controller the game starts here; otherwise
            // DoorCompleteOpenHandler starts it once the doors finish opening.
            if (!DoorsController.IsInited)
            {
                StartGame();
            }
            InitCup();
        }

        /// <summary>
        /// Paired with OnDisable, so a disabled controller gets no door, tutorial or ad events.
        /// </summary>
        void OnEnable()
        {
            DoorsController.OnDoorsCompleteOpen += DoorCompleteOpenHandler;
            if (_tutorial != null)
            {
                _tutorial.OnTutorialComplete += TutorialCompleteHandler;
            }
            AdvertismentController.onRewardAdContinueGame += ResetGame;
        }

        void OnDisable()
        {
            DoorsController.OnDoorsCompleteOpen -= DoorCompleteOpenHandler;
            if (_tutorial != null)
            {
                _tutorial.OnTutorialComplete -= TutorialCompleteHandler;
            }
            AdvertismentController.onRewardAdContinueGame -= ResetGame;
        }
        #endregion

        private void DoorCompleteOpenHandler()
        {
            StartGame();
        }

        private void TutorialCompleteHandler()
        {
            ActivateSpawn();
        }
        #region Framework Methods

        protected override void StartGame()
        {
            StartCoroutine(CountMetersCoroutine());

            // Meters and scrolling run during the tutorial; spawning starts only once
            // ActivateSpawn is called.
            _backgroundScroller.StartScroll(_globalSpawnParams.Speed);
            if (_tutorial != null && GlobalValues.NeedFlyTutorial)
                _tutorial.StartTutorial();
            else
                ActivateSpawn();
        }

        /// <summary>
        /// Does not itself stop the meter coroutine, scroll or spawners; the change is passed on
        /// through GameStateChanged.
        /// </summary>
        protected override void StopGame()
        {
            IsGameActive = false;
            GameStateChanged(IsGameActive);
        }
        #endregion

        #region Additional Methods

        protected void ActivateSpawn()
        {
            _spawner.StartSpawn(_globalSpawnParams.Speed);
            if (_bgSpawner != null)
            {
                _bgSpawner.StartSpawn(_globalSpawnParams.Speed);
            }
            IsGameActive = true;
            GameStateChanged(true);
            // UpdateTiming is called by name, first after UpdateRate seconds and then every
            // UpdateRate seconds. With 5, speed rises at 5 s, 10 s and so on.
            InvokeRepeating("UpdateTiming", _globalSpawnParams.UpdateRate, _globalSpawnParams.UpdateRate);
        }

        #endregion

        /// <summary>
        /// Handler for a rewarded-ad continue: it pauses time and defers the rest by 0.3 s.
        /// </summary>
        protected virtual void ResetGame()
        {
            TimeService.PauseGame();
            Invoke("ResetGameDelay", 0.3f);
        }

        /// <summary>
        /// Reactivates the game with one health point added, then pauses and opens the pause popup.
        /// </summary>
        private void ResetGameDelay()
        {
            IsGameActive = true;
            GameStateChanged(IsGameActive);
            AddHealth(1);
            TimeService.PauseGame();
            PopupManager.ShowPopup(PopupType.Pause);
        }

        protected virtual void InitCup()
        {
            _currentCup = GlobalValues.CupCount_MainScreen;
            UpdateCupGoal();
        }

        private void UpdateTiming()
        {
            // Each call adds UpdateValue, clamped to 0..MaxSpeed. For example, 4 plus 0.5 per call
            // with MaxSpeed 6 reaches the cap after four calls.
            _globalSpawnParams.Speed = Mathf.Clamp(_globalSpawnParams.Speed + _globalSpawnParams.UpdateValue, 0, _globalSpawnParams.MaxSpeed);
            _spawner.UpdateSpeed(_globalSpawnParams.Speed);
            if (_bgSpawner != null)
            {
                _bgSpawner.UpdateSpeed(_globalSpawnParams.Speed);
            }
            _backgroundScroller.UpdateSpeed(_globalSpawnParams.Speed);
        }

        private void Update()
        {
            _gameTime += Time.deltaTime;
            CheckCup();
        }
        
        
        public void FreeObject(AbstractFlyGameObject obj)
        {
        }

        /// <summary>
        /// Runs as long as this component does, adding one meter every _metersUpdateRate seconds;
        /// for example, 1 s gives 60 meters a minute.
        /// </summary>
        protected IEnumerator CountMetersCoroutine()
        {
            while (true)
            {
                yield return new WaitForSeconds(_metersUpdateRate);
                Meters++;
                CountEnergyMultiplier();
                OnMetersIncreased();
                SetCupProgressBar();
            }
        }

        private void CountEnergyMultiplier()
        {
            // Starting from 100, the multiplier rises at meters 100, 200, 300 and so on.
            _metersToUpdateEnergy--;
            if (_metersToUpdateEnergy == 0)
            {
                EnergyMultiplier++;
                _metersToUpdateEnergy = 100;
                OnEnergyMultiplierUpdated();
            }
        }

        protected void CheckCup()
        {
            // A cup is awarded when cups remain, none has been awarded yet and meters have reached
            // the goal. The game pauses, a sound plays, the new count is stored and the cup popup
            // opens.
            if (_currentCup < GlobalValues.MaxCups && !_isCupEarmed && (Meters >= _currentCupGoal))
            {
                _isCupEarmed = true;
                TimeService.PauseGame();
                SceneSoundManager.SoundPlayRandom("Тыдыщь", false);
                _currentCup++;
                UpdateCupGlobalValue(_currentCup);
                PopupManager.ShowPopup(PopupType.Cup);
                Debug.Log($"_currentCup = {_currentCup}");
            }
        }
        
        protected void UpdateCupGoal()
        {
            if (_currentCup < GlobalValues.MaxCups)
            {
                // _currentCup is the index of the next cup to win, so Cups must hold an entry for
                // every index below MaxCups.
                _currentCupGoal = _cupHolder.Cups[_currentCup].ValueToOpen;
            }
            else
            {
                // Once every cup is won, the bar is hidden and a very large goal keeps the
                // progress ratio near zero.
                _currentCupGoal = 999999;
                _cupProgressBar.gameObject.SetActive(false);
            }
        }

        protected virtual void UpdateCupGlobalValue(int newValue)
        {
            GlobalValues.CupCount_MainScreen = newValue;
            GlobalValues.CupToReward_MainScreen = newValue;
            Debug.Log("Cup updated");
        }

        protected void SetCupProgressBar()
        {
            // Float division gives the fill ratio; for example, 150 meters against a goal of 600
            // gives 0.25. It exceeds 1 once the goal is passed.
            var progress = (float) Meters / _currentCupGoal;
            _cupProgressBar.SetProgress(progress);
        }
        
        public void AddHealth(int value)
        {
            // Health lives in GlobalValues, so it outlasts this mini-game. Reaching 0 or below
            // calls StopGame.
            GlobalValues.Health += value;
            if (GlobalValues.Health <= 0)
            {
                StopGame();
            }
        }

        public void AddKey(int value)
        {
            GlobalValues.Key += value;
        }

        public void AddEnergy(int value)
        {
            // Scaled by both the run's multiplier and the global one; for example, value 10 with
            // multipliers 2 and 3 adds 60.
            GlobalValues.Energy += value * EnergyMultiplier * GlobalValues.EnergyMultiplier;
        }

        #region Logical Structs

        [Serializable]
        public struct GlobalSpawnParams
        {
            public float Speed;
            public float MaxSpeed;
            public float UpdateRate;
            public float UpdateValue;
        }

        [Serializable]
        protected struct PlayerParams
        {
            public FlyGamePlayer PlayerScr;
            public float SideSpeed;
        }

        [Serializable]
        public struct RunnerLine
        {
            public Transform initLinePoint;
            public Transform endLinePoint;
        }

        #endregion
    }
}
