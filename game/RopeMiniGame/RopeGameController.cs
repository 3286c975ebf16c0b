/*
 * Runs the rope-climbing round: it starts the game, turns each input step into one climb, checks
 * what the player hit, and ends the round on timeout or through StopGame. A step locks input,
 * flips the player, moves the blocks and background, and unlocks after ClimbTime. Halfway through,
 * the block at index 1 is tested on the player's side; this happens before the block manager
 * removes the bottom block at full ClimbTime. A countdown drains every frame and each step refills
 * it, capped at _maxGameTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RopeMiniGame
{
    public class RopeGameController : AbstractGameController
    {
        /// <summary>
        /// Set in Init; other scripts read gameParams and call StopGame through it.
        /// </summary>
        public static RopeGameController instance;

        public event Action OnGameStarted;

        public event Action OnGameEnded;

        /// <summary>
        /// Timer cap in seconds; the round starts with 5 seconds of it.
        /// </summary>
        private const float _maxGameTime = 7f; 

        [SerializeField]
        private RopeBlockManager _blockManager;
        [SerializeField]
        private RopePlayerController _playerController;
        [SerializeField]
        private RopeBGController _bgController;
        [SerializeField]
        private tk2dUIProgressBar _coolDownProgressBar;

        public GameParams gameParams;

        private float _gameTime = 5.0f;
        private float _gameTimeDeltaDecreaseMod = 1f;

        public bool IsGameStarted { get; private set; }

        private bool IsControllable = true;

        protected override void Init()
        {
            // Adds 100 health whenever the controller initialises.
            GlobalValues.Health += 100;
            instance = this;

            // If the doors are not initialised, the game starts at once; otherwise it waits for
            // OnDoorsCompleteOpen.
            if (!DoorsController.IsInited) 
            {
                StartGame();
            }
        }

        void OnEnable()
        {
            // These are static events, so the subscriptions are removed in OnDisable to stop a
            // disabled controller from reacting.
            DoorsController.OnDoorsCompleteOpen += StartGame;
            RopeInputController.OnMoveSide += GameStep;
        }

        void OnDisable()
        {
            DoorsController.OnDoorsCompleteOpen -= StartGame;
            RopeInputController.OnMoveSide -= GameStep;
        }

        private void StartGame()
        {
            IsGameStarted = true;

            _blockManager.InitManager();
            _playerController.InitPlayer();

            StartCoroutine(DecreaseTime());

            SetControllableState(true);

            if (OnGameStarted != null) {
                OnGameStarted();
            }
        }

        public void StopGame()
        {
            SetControllableState(false);

            // This also stops the timer and any pending cooldown, so input stays locked after the
            // round ends.
            StopAllCoroutines();

            IsGameStarted = false;
            if (OnGameEnded != null)
            {
                OnGameEnded();
            }

        }

        void GameStep(InputSide side)
        {
            if (IsControllable) {
                
                SetControllableState(false);

                _playerController.ChangeSide(side);
                _blockManager.MoveBlocksDown();
                _bgController.Move(gameParams.ClimbTime);
                StartCoroutine(ControlCooldown());
                StartCoroutine(ComparisonPlayerInBlock());
            }
        }

        void SetControllableState(bool enableControl) 
        {
            IsControllable = enableControl;
        }

        IEnumerator ControlCooldown() {
            yield return new WaitForSeconds(gameParams.ClimbTime);

            SetControllableState(true);
        }

        IEnumerator ComparisonPlayerInBlock() {
            // Checked at half of ClimbTime, e.g. 0.2 s for 0.4 s, while the bottom block is still
            // in the list, so index 1 is the rung the step moves toward.
            yield return new WaitForSeconds(gameParams.ClimbTime / 2f);

            List<RopeBlock.BlockSide> blockData = _blockManager.GetBlock(1).GetBlockData();

            ItemSide player = _playerController.GetCurrentPlayerSide();

            foreach (RopeBlock.BlockSide side in blockData) {
                if (side.iSide == player) {
                    if (!side.IsFree) {
                        RopeAbstractObstacle obst = side.GetObstacle();
                        _playerController.CollideWithObject(obst.mObjectType);

                        // Bonuses are removed after pickup so a later check can't collect them
                        // again; obstacles stay in place.
                        if (obst.mObjectGroup == RopeObjectGroup.Bonus) {
                            side.Clean();
                        }
                    }
                    break;
                }
            }

            // Time is added after every step, whether the player hit something or not.
            AddTime(gameParams.AddTimeValue);
            
        }

        IEnumerator DecreaseTime()
        {
            while (IsGameStarted) {
                // With the decrease factor at 1, the timer loses one second per second; when it
                // reaches 0 the round is lost.
                _gameTime = Mathf.Clamp(_gameTime - _gameTimeDeltaDecreaseMod * Time.deltaTime, 0, _maxGameTime);
                _coolDownProgressBar.Value = _gameTime / _maxGameTime; 
                if (_gameTime <= 0f)
                {
                    Debug.Log("Lose");
                    StopGame(); // lose
                }
                yield return null;
            }
        }

        public void AddTime(float value)
        {
            _gameTime = Mathf.Clamp(_gameTime + value, 0, _maxGameTime);
        }

    }
}
