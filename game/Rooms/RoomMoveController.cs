/*
 * Scrolls the room world sideways. Two held buttons move it manually, and a scripted Fixik move
 * can take over. Button presses raise static MoveToLeft, MoveToRight and Stop events for other
 * listeners. The world can also jump or tween to a waypoint per broken item. Controls are
 * connected only after the opening scene animation time, and every static method uses the last
 * awakened instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rooms {
    /// <summary>
    /// A layer object paired with a speed factor, editable in the inspector.
    /// </summary>
    [Serializable]
    public class RoomsLayer{
        public GameObject LayerObject;
        public float SpeedKoef;
    }
    public class RoomMoveController : MonoBehaviour {
        #region Serialize Fields

        /// <summary>
        /// Target world x for the opening presentation tween.
        /// </summary>
        [SerializeField]
        private float _worldLength;
        [SerializeField]
        private RoomMoveButton _leftButton;
        [SerializeField]
        private RoomMoveButton _rigthButton;
        [SerializeField]
        private Transform _world;
        /// <summary>
        /// Delay in seconds before the move buttons respond.
        /// </summary>
        [SerializeField]
        private float _startSceneAnimTime = 2f;

        #endregion

        #region Static Fields and Constants

        private static RoomMoveController _instance;

        #endregion Static Fields and Constants
        #region Delegates and Events

        /// <summary>
        /// Other objects react to direction changes through these; they are raised only on press
        /// and release, not every frame.
        /// </summary>
        public static event Action Stop;
        public static event Action MoveToLeft;
        public static event Action MoveToRight;

        #endregion Delegates and Events
        /// <summary>
        /// A global switch; while false, Update moves nothing, including scripted moves.
        /// </summary>
        public static bool IsActive = true;

        #region Private and Protected Fields

        /// <summary>
        /// While true, button presses change no direction state and the buttons move nothing in
        /// Update.
        /// </summary>
        private bool _isAnimatedMove;
        /// <summary>
        /// The scripted move state; it lives in a field so the static methods can change its
        /// IsDown, Direction and Speed in place.
        /// </summary>
        private RoomMoveButton _animatedMove;

        #endregion Private and Protected Fields

        private List<BrokenDetail> _items = new List<BrokenDetail>();

        public enum MoveDirection {
            left,
            right
        }


        #region Serialize Fields

        [SerializeField]
        private Color _defaultButtonColor;
        [SerializeField]
        private Color _pressedButtonColor;

        #endregion Serialize Fields

        #region Private Methods
        /// <summary>
        /// Tweens the world to _worldLength over the given seconds.
        /// </summary>
        public void LevelPresentaion(float time) {
            LeanTween.moveX(_world.gameObject, _worldLength, time);
        }

        /// <summary>
        /// Cleared by SetState(true); while false, every button handler returns at once.
        /// </summary>
        private bool _isActiveByVoice = true;

        /// <summary>
        /// Subscribes to both buttons; Awake calls it by name through Invoke after
        /// _startSceneAnimTime.
        /// </summary>
        private void EnableControls() {
            _leftButton.UIItem.OnDown += MoveLeftStart;
            _leftButton.UIItem.OnRelease += MoveLeftStop;
            _rigthButton.UIItem.OnDown += MoveRigthStart;
            _rigthButton.UIItem.OnRelease += MoveRigthStop;
        }

        /// <summary>
        /// Removing handlers that were never added does nothing, so disabling before the delay is
        /// harmless.
        /// </summary>
        private void OnDisable() {
            _leftButton.UIItem.OnDown -= MoveLeftStart;
            _leftButton.UIItem.OnRelease -= MoveLeftStop;
            _rigthButton.UIItem.OnDown -= MoveRigthStart;
            _rigthButton.UIItem.OnRelease -= MoveRigthStop;
        }

        /// <summary>
        /// The flag is inverted: true blocks the controls and false restores them.
        /// </summary>
        private void SetState(bool state) {
            _isActiveByVoice = !state;
        }

        /// <summary>
        /// Collects the BrokenDetail objects present now, and resets both button colours.
        /// </summary>
        private void Awake() {
            _instance = this;
            _items = FindObjectsOfType<BrokenDetail>().ToList();
            Invoke("EnableControls", _startSceneAnimTime);
            _leftButton.Sprite.color = _defaultButtonColor;
            _rigthButton.Sprite.color = _defaultButtonColor;
        }

        #region Public Methods

        public static void FixikAnimationState(bool state) {
            _instance._isAnimatedMove = state;
        }

        /// <summary>
        /// Starts a scripted move that Update applies every frame until FixikAnimationStop. It runs
        /// even while _isAnimatedMove is false.
        /// </summary>
        public static void FixikAnimationMove(MoveDirection direction, float speed) {
            _instance._animatedMove.IsDown = true;
            _instance._animatedMove.Direction = direction;
            _instance._animatedMove.Speed = speed;
        }

        public static void FixikAnimationStop() {
            _instance._animatedMove.IsDown = false;
        }

        /// <summary>
        /// Pressing left while right is held raises Stop instead of MoveToLeft, so opposite buttons
        /// cancel out. The colour changes even during a scripted move, and the tutorial step
        /// completes whether or not the press was accepted.
        /// </summary>
        private void MoveLeftStart() {
            if (!_isActiveByVoice) { return; }
            _leftButton.Sprite.color = _pressedButtonColor;
            if (!_leftButton.IsDown && !_isAnimatedMove)
            {
                _leftButton.IsDown = true;
                if (!_rigthButton.IsDown)
                {
                    if (MoveToLeft != null) MoveToLeft();
                }
                else
                {
                    if (Stop != null) Stop();
                }
            }
            if (TamaTutorialManager.CurrentPhase == TamaTutorialPhase.phaseMoveLeft) { TamaTutorialManager.TutorialPhaseComplete(); }
        }

        /// <summary>
        /// Releasing left while right is still held hands control to right and raises MoveToRight;
        /// otherwise it raises Stop.
        /// </summary>
        private void MoveLeftStop() {
            if (!_isActiveByVoice) { return; }
            _leftButton.Sprite.color = _defaultButtonColor;
            if (_leftButton.IsDown && !_isAnimatedMove)
            {
                _leftButton.IsDown = false;
                if (!_rigthButton.IsDown)
                {
                    if (Stop != null) Stop();
                }
                else
                {
                    if (MoveToRight != null) MoveToRight();
                }
            }
        }

        /// <summary>
        /// The mirror of MoveLeftStart: right alone raises MoveToRight, and right with left held
        /// raises Stop.
        /// </summary>
        private void MoveRigthStart() {
            if (!_isActiveByVoice) { return; }
            _rigthButton.Sprite.color = _pressedButtonColor;
            if (!_rigthButton.IsDown && !_isAnimatedMove)
            {
                _rigthButton.IsDown = true;
                if (!_leftButton.IsDown)
                {
                    if (MoveToRight != null) MoveToRight();
                }
                else
                {
                    if (Stop != null) Stop();
                }
            }
            if (TamaTutorialManager.CurrentPhase == TamaTutorialPhase.phaseMoveRight) { TamaTutorialManager.TutorialPhaseComplete(); }
        }

        /// <summary>
        /// The mirror of MoveLeftStop: releasing right while left is held raises MoveToLeft.
        /// </summary>
        private void MoveRigthStop() {
            if (!_isActiveByVoice) { return; }
            _rigthButton.Sprite.color = _defaultButtonColor;
            if (_rigthButton.IsDown && !_isAnimatedMove)
            {
                _rigthButton.IsDown = false;
                if (!_leftButton.IsDown)
                {
                    if (Stop != null) Stop();
                }
                else
                {
                    if (MoveToLeft != null) MoveToLeft();
                }
            }
        }

        /// <summary>
        /// Right shifts the world toward negative x and left toward positive x by speed per call.
        /// For example, speed 0.1 at x = 2 moving right gives 1.9. The step is per frame, not
        /// scaled by time.
        /// </summary>
        private void FlatWorldMove(MoveDirection direction, float speed) {
            _world.position = new Vector3(_world.position.x + speed * (direction == MoveDirection.right ? -1 : 1), _world.position.y, _world.position.z);
        }

        /// <summary>
        /// Each held button applies its own direction and speed, so with both held two opposite
        /// steps are applied in the same frame.
        /// </summary>
        private void Update() {
            if (IsActive) {
                if (_leftButton.IsDown && !_isAnimatedMove) { FlatWorldMove(_leftButton.Direction, _leftButton.Speed); }
                if (_rigthButton.IsDown && !_isAnimatedMove) { FlatWorldMove(_rigthButton.Direction, _rigthButton.Speed); }
                // A scripted move ignores _isAnimatedMove and the buttons and only depends on
                // IsActive.
                if (_animatedMove.IsDown) { FlatWorldMove(_animatedMove.Direction, _animatedMove.Speed); }
            }
        }

        #endregion
        #endregion Private Methods

        #region Fields

        /// <summary>
        /// Waypoints looked up by item when moving the camera to a broken part.
        /// </summary>
        [SerializeField]
        private List<BrokenItemsWp> _brokenItemsWps;

        #endregion Fields

        #region Structs

        /// <summary>
        /// A value type kept in fields and changed in place. Copying it to a local would change
        /// only the copy.
        /// </summary>
        [Serializable]
        private struct RoomMoveButton {
            public tk2dUIItem UIItem;
            public MoveDirection Direction;
            public float Speed;
            public tk2dSprite Sprite;
            /// <summary>
            /// Pressed state is runtime only, so it is hidden from the inspector.
            /// </summary>
            [HideInInspector]
            public bool IsDown;
        }

        [Serializable]
        private struct BrokenItemsWp {
            public RoomRepairedDetail Item;
            public Transform Wp;
        }

        #endregion Structs
        #region Проверки для города

        /// <summary>
        /// Snaps the world to the item's waypoint x without animation.
        /// </summary>
        public static void MoveToItem(RoomRepairedDetail item) {
            _instance._world.position = new Vector3(GetCoordXToMove(item), _instance._world.position.y, _instance._world.position.z);
        }

        /// <summary>
        /// Tweens the world to the item's waypoint x over the given seconds.
        /// </summary>
        public static void MoveToItem(RoomRepairedDetail item, float time) {
            LeanTween.moveX(_instance._world.gameObject, GetCoordXToMove(item), time);
        }

        /// <summary>
        /// Find on a struct list returns a default entry when no item matches, and its Wp is null.
        /// In that case the method logs an exception and returns x = 0.
        /// </summary>
        private static float GetCoordXToMove(RoomRepairedDetail item) {
            var itemWp = _instance._brokenItemsWps.Find(a => a.Item == item);
            if (itemWp.Wp != null) return itemWp.Wp.position.x;
            Debug.LogException(new System.Exception("Missing Broken Items Wp for item: " + item.ToString()));
            return 0;
        }

        /// <summary>
        /// Checks only the BrokenDetail objects found in Awake, against their current stored broken
        /// flag.
        /// </summary>
        public static bool IsExistBrokeItem() {
            return _instance._items.Where(a => a.RepairedDetail.Broken).Count() > 0;
        }
        #endregion
    }
}
