/*
 * Moves the player between the lanes held by FlyGameController in response to side input. Init
 * reads FlyGameController.instance, so it needs that controller's Init to have run first. It
 * places the player on the middle lane at a fixed height. OnMoveSide events then move the lane
 * index one step, bounded by the outermost lanes, but only while the game is active and the player
 * can move.
 */
using UnityEngine;

namespace FlyMiniGame
{
    public sealed class FlyPlayerController : AbstractGameController
    {
        private const float _playerYPos = -3.4f;

        public static FlyPlayerController instance;

        [SerializeField] private FlyGamePlayer _player;

        private FlyGameController _gameController;
        private FlyGameController.RunnerLine[] _gameLines;

        private int currentPlayerLine;

        protected override void Init()
        {
            instance = this;
            _gameController = FlyGameController.instance;
            _gameLines = _gameController.GetRunnerLines();
            // Integer division already floors: 3 lanes give index 1, and 4 lanes give index 2.
            currentPlayerLine = Mathf.FloorToInt(_gameLines.Length / 2);

            // The lane start's x and z are kept, and y is replaced by the fixed player height.
            var secondLineXPos = _gameLines[currentPlayerLine].initLinePoint.position;
            secondLineXPos.y = _playerYPos;
            _player.SetPosition(secondLineXPos);
        }

        void OnEnable()
        {
            FlyInputController.OnMoveSide += OnSideMoveHandler;
            
        }
        void OnDisable()
        {
            FlyInputController.OnMoveSide -= OnSideMoveHandler;     
        }

        private void OnSideMoveHandler(InputSide side)
        {
            if (_gameController.IsGameActive && _player.CanMove)
            {
                MovePlayer(side);
            }
        }

        private void UseBeatPlayerHandler()
        {
            _player.Beat();
        }

        private void MovePlayer(InputSide side)
        {
            // Moves at most one lane per call; input pointing past an edge lane is ignored.
            if (side == InputSide.Left && currentPlayerLine - 1 >= 0)
            {
                currentPlayerLine--;
                _player.SlideTo(GetLinePosition(), side);
            }

            if (side == InputSide.Right && currentPlayerLine + 1 < _gameLines.Length)
            {
                currentPlayerLine++;
                _player.SlideTo(GetLinePosition(), side);
            }
        }

        /// <summary>
        /// Skips the active-game and CanMove checks done in OnSideMoveHandler.
        /// </summary>
        public void _TUTORIALMOVE(InputSide side)
        {
            MovePlayer(side);
        }

        private Vector3 GetLinePosition()
        {
            var lineXPos = _gameLines[currentPlayerLine].initLinePoint.position;
            lineXPos.y = _playerYPos;
            return lineXPos;
        }
    }
}
