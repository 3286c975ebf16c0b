/*
 * Runs the lamps mini-game. Once the doors open, or at once when doors are not inited, it runs a
 * tutorial or activates play; pooled lamps then spawn on a self-rescheduling Invoke loop whose
 * delay range narrows with each spawn. Lamp on and off events move a target step that the
 * background colour follows each frame, and switched lamps count toward the next cup. Fallen lamps
 * and bomb pickups cost health, and reaching zero stops the game, while a rewarded-ad event
 * resumes it with one health and a pause popup. Init sets the static _instance, which FreeLamp and
 * the GUI use.
 */
using UnityEngine;
using System;
using ProgressBarFramework;
using ScriptableObjects.Cup;
using TutorialFramework;

namespace LampsMiniGame
{
    public class LampsGameController : AbstractMiniGameController
    {
        [SerializeField] private float _minDelayValue = 1f;
        [SerializeField] private float _maxDelayValue = 2.5f;
        [SerializeField] private int _countOfSteps = 10;

        /// <summary>
        /// The setter clamps to 0–1, but the inspector value is read unclamped until SpawnLamp
        /// writes it for the first time.
        /// </summary>
        private float _minDelay
        {
            get{ return _minDelayValue; }
            set{ _minDelayValue = Mathf.Clamp(value, 0f, 1f); }
        }

        private float _maxDelay
        {
            get{ return _maxDelayValue; }
            // Clamped to 1.5–2.5. Starting from 1 and 2.5 and dropping 0.01 per spawn, the range
            // reaches 0–1.5 after 100 spawns and stays there.
            set{ _maxDelayValue = Mathf.Clamp(value, 1.5f, 2.5f); }
        }

		public static LampsGameController _instance;

		[HideInInspector] public bool IsGameActive = false;
        [SerializeField] private GameObject _lampPrefab;
        private GenericPool<LampObject> _lampsPool;

		[SerializeField] private AbstractTutorial _tutorial;
		// cups logic ---------------------------------------
		private int _currentCup;
		private int _currentCupLampValue;
		// cups logic end-------------------------------------
		[SerializeField] private tk2dSprite _BG;
		[SerializeField] private Color _showColor;
		[SerializeField] private Color _hideColor;
		[SerializeField] private CupHolder _cupHolder;

		public int SwitchedLampCount { get; private set; }

		[SerializeField] private AbstractProgressBar _cupProgressBar;

		private float _step;

		// Lamp logic
		private float _lerpSpeed;
		private float _currentStep;
		private float _currentColorState;

		void Start()
		{
			// Ten steps give 0.1 per lit lamp, and the background colour moves 0.01 per frame.
			_step = 1f / _countOfSteps;
			_lerpSpeed = _step / 10f;
		}
        protected override void Init()
        {
			BrokeItemController.StartMiniGame();

			// FailAction stops the game only when health reaches exactly zero.
			GlobalValues.Health += 100;

            _instance = this;
      
            if(!DoorsController.IsInited)
            {
                // для тестов без дверей
                StartGame();
            }

            // Lamps return to this pool through the ReleaseObject callback that SpawnLamp hands to
            // each lamp.
            _lampsPool = new GenericPool<LampObject>(_lampPrefab, 5);
			InitCups();
        }

        private void OnEnable()
        {
            DoorsController.OnDoorsCompleteOpen += StartGame;

            LampObject.OnLampSwichOn += LampSwichOn;
            LampObject.OnLampFall += LampFall;
			LampObject.OnLampSwichOff += LampSwichOff;

            BombObject.OnBombPickUp += BombPickUp;
           	AdvertismentController.onRewardAdContinueGame += ResetGame;
			if (_tutorial != null) _tutorial.OnTutorialComplete += HandleOnTutorialComplete;
        }

		private void HandleOnTutorialComplete()
		{
			ActivateGame();
		}

        private void OnDisable()
        {
            DoorsController.OnDoorsCompleteOpen -= StartGame;

            LampObject.OnLampSwichOn -= LampSwichOn;
            LampObject.OnLampFall -= LampFall;
			LampObject.OnLampSwichOff -= LampSwichOff;
            BombObject.OnBombPickUp -= BombPickUp;

            AdvertismentController.onRewardAdContinueGame -= ResetGame;
			if (_tutorial != null) _tutorial.OnTutorialComplete -= HandleOnTutorialComplete;
        }

        protected override void StartGame()
        {
			// The tutorial runs only when one is assigned and flagged as needed, and its
			// completion event calls ActivateGame, so play starts on either path.
			if(_tutorial != null && GlobalValues.NeedLampsTutorial)
			{
				_tutorial.StartTutorial();
			}
			else
			{
				ActivateGame();
			}
        }

		private void ActivateGame()
		{
			IsGameActive = true;
			GameStateChanged(IsGameActive);
			LampsBonusSpawner.SetState(IsGameActive);
			// The first lamp comes one second after activation, and SpawnLamp then keeps
			// rescheduling itself.
			Invoke("SpawnLamp", 1f);
		}

        protected override void StopGame()
        {
            IsGameActive = false;
            GameStateChanged(IsGameActive);
            LampsBonusSpawner.SetState(IsGameActive);
        }

        private void ResetGame()
        {
            TimeService.PauseGame();
            Invoke("ResetGameDelay",0.3f);
        }

        private void ResetGameDelay()
        {
            IsGameActive = true;
            GameStateChanged(IsGameActive);
            LampsBonusSpawner.SetState(IsGameActive);
            LampTesla.SwitchOnAllLapms();
            // The game stops at zero health, so this puts the player back on one.
            GlobalValues.Health++;
            TimeService.PauseGame();
            PopupManager.ShowPopup(PopupType.Pause);
        }

        private void SpawnLamp()
        {
			// The loop keeps running while inactive and only skips the spawn, so the delay range
			// keeps narrowing regardless.
			if(IsGameActive)
			{
				LampObject lampObj = _lampsPool.GetObjectFromPool();
				lampObj.Init(_lampsPool.ReleaseObject);
			}

            _minDelay -= 0.01f;
            _maxDelay -= 0.01f;

            // Taking the smaller of two uniform draws skews delays short: with a range of 1–2.5
            // the expected delay is 1.5 rather than 1.75.
            float delay = Mathf.Min(
                UnityEngine.Random.Range(_minDelay,_maxDelay),
                UnityEngine.Random.Range(_minDelay,_maxDelay)
            );

            Invoke("SpawnLamp", delay);
        }

        private void LampFall()
        {
            SceneSoundManager.SoundPlayRandom("Разбивающаяся лампочка",false);
            FailAction();
        }

        private void BombPickUp()
        {
            SceneSoundManager.SoundPlayRandom("bomb_explosion",false);
            FailAction();
        }

        private void FailAction()
        {
            // Damage counts only during play, and the game stops only when health lands exactly on
            // zero.
            if(IsGameActive)
            {
                GlobalValues.Health--;

                if(GlobalValues.Health == 0)
                    StopGame();
            }
        }

        public static void FreeLamp(LampObject lamp)
        {
            // Relies on _instance, which Init sets.
            _instance._lampsPool.ReleaseObject(lamp);
        }

        private void LampSwichOn()
        {
			// The clamp bounds only the per-lamp step; the running total itself has no bounds.
			_currentStep += Mathf.Clamp(_step, 0f, 1f);
			SwitchedLampCount++;
			CheckCup();
			UpdateCupProgressBar();
		}

        private void LampSwichOff()
        {
			_currentStep -= Mathf.Clamp(_step, 0f, 1f);
		}

		private void Update()
		{
			// The displayed value moves one tenth of a step per frame toward the target, so with
			// steps of 0.1 a newly lit lamp fades in over about ten frames. Color.Lerp clamps the
			// blend to 0–1.
			if(_currentColorState > _currentStep)
			{
				_currentColorState -= _lerpSpeed;
			}

			if(_currentColorState < _currentStep)
			{
				_currentColorState += _lerpSpeed;
			}

			_BG.color = Color.Lerp(_hideColor, _showColor, _currentColorState);
		}

		// cups logic ----------------------------------------
		private void InitCups()
		{
			// Resumes from the saved cup count.
			_currentCup = GlobalValues.CupCount_Devices;
			UpdateCupGoal();
		}

		private void UpdateCupGlobalValue(int newValue)
		{
			GlobalValues.CupCount_Devices = newValue;
			GlobalValues.CupToReward_Devices = newValue;
		}

		private void UpdateCupGoal()
		{
			if(_currentCup < GlobalValues.MaxCups)
			{
				// The goal is the total number of switched lamps needed for the next cup, read
				// from the holder's list at the current cup index.
				_currentCupLampValue = _cupHolder.Cups[_currentCup].ValueToOpen;
			}
			else
			{
				// можно больше не открывать стаканчик
				_currentCupLampValue = 999999;
				_cupProgressBar.gameObject.SetActive(false);
			}
		}

		private void CheckCup()
		{
			if(_currentCup < GlobalValues.MaxCups)
			{
				// Each switch-on checks once, so a single lamp opens at most one cup even when the
				// next goal is already met.
				if(SwitchedLampCount >= _currentCupLampValue)
				{
					// Pauses, advances the cup index and saves it to both cup values, loads the
					// next goal, then shows the cup popup.
					TimeService.PauseGame();
					SceneSoundManager.SoundPlayRandom("Тыдыщь",false);
					_currentCup++;
					UpdateCupGlobalValue(_currentCup);
					UpdateCupGoal();
					PopupManager.ShowPopup(PopupType.Cup);
				}
			}
		}

		private void UpdateCupProgressBar()
		{
			// Progress uses the total switched count, not the count since the last cup: 15 lamps
			// against a goal of 20 shows 0.75.
			float progress = (float)SwitchedLampCount / _currentCupLampValue;
			_cupProgressBar.SetProgress(progress);
		}
		// cups logic end-------------------------------------
    }
}
