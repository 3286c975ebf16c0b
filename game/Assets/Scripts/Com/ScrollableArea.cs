/*
 * Scrolls a container vertically by dragging a touch that starts on this object's collider, then
 * lets it coast to a stop after release. Update reads the first touch in GUI-camera world space
 * and routes it by phase. TouchStart decides whether the touch hit this area and starts sampling
 * finger speed every _cameraOffsetUpdateRate seconds. TouchInProgress moves the container by each
 * frame's finger delta and disables the buttons once the drag grows past _blockButtonDelta.
 * TouchEnd tweens a speed from the last sample down to zero, moving the container by each tweened
 * value. Every move is clamped between the start height and a limit that grows with the screen
 * ratio.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Com
{
    public class ScrollableArea : MonoBehaviour
    {
        /// <summary>
        /// Awake finds the GUI camera by this tag; if no object has the tag, GetComponent throws.
        /// </summary>
        private const string GUICameraTag = "GUICamera";
        [SerializeField] private Transform _scrollContainer;
        [SerializeField] private float _scrollBorderY = 1f;
        [SerializeField] private float _maxScrollSpeed = 1f;
        [SerializeField] private float _swypeEndedTime = 0.2f;
        [SerializeField] private LeanTweenType _swypeEndedEaseType = LeanTweenType.easeInExpo;
        [SerializeField] private float _addOnIpad = 10.5f;
        [SerializeField] private float _blockButtonDelta = 0.5f;
        [SerializeField] private List<ScrollableAreaButton> _buttons;

        private Camera _GUICamera;

        /// <summary>
        /// Awake sets this to false while the tutorial is unfinished, and Update ignores touches
        /// while it is false.
        /// </summary>
        public bool IsScroollActive = true;
        private bool _isButtonsLocked;
        private bool _isTouchScrollableArea;
        private Vector3 _startPos;
        private Vector3 _touchStartPos;
        private Vector3 _currentTouchPos;
        private Vector3 _lastTouchPos;
        /// <summary>
        /// Sampling period in seconds, used both for InvokeRepeating and as the divisor in the
        /// speed formula.
        /// </summary>
        private float _cameraOffsetUpdateRate = 0.05f;
        private float _cameraSpeedY;
        /// <summary>
        /// TouchStart sets this flag; the first sample after it only records a starting point.
        /// _isSectondUpdateExists tells TouchEnd whether a real speed sample exists.
        /// </summary>
        private bool _isFirstUpdate = true;
        private bool _isSectondUpdateExists;
        private Vector3 _lastFixedPos;

        float _platformControllKoef = 1f;

        void Awake()
        {
            _startPos = _scrollContainer.localPosition;
            _GUICamera = GameObject.FindGameObjectWithTag(GUICameraTag).GetComponent<Camera>();
            if(!TamaTutorialManager.IsTutorialComplete)
            {
                IsScroollActive = false;
            }
        }

        /// <summary>
        /// Later samples turn the distance moved since the previous sample into a per-frame step.
        /// For example, 0.1 units over 0.05 s with deltaTime 0.02 gives 0.1 / 0.05 * 0.02 = 0.04,
        /// which is then clamped to ±_maxScrollSpeed.
        /// </summary>
        private void UpdateCameraOffset()
        {
            if (_isFirstUpdate)
            {
                _isFirstUpdate = false;
                _isSectondUpdateExists = false;
                _lastFixedPos = _currentTouchPos;
                _cameraSpeedY = 0f;
            }
            else
            {
                _isSectondUpdateExists = true;
                _cameraSpeedY = ClampScrollSpeed((_currentTouchPos.y - _lastFixedPos.y) / _cameraOffsetUpdateRate * Time.deltaTime);
                _lastFixedPos = _currentTouchPos;
            }
        }

        void Update()
        {
            
            if (IsScroollActive && Input.touchCount > 0)
            {
                // Only the first touch is read, and only when its fingerId is 0; other fingers
                // never scroll.
                if(Input.GetTouch(0).fingerId == 0)
                {
                    _currentTouchPos = _GUICamera.ScreenToWorldPoint(Input.GetTouch(0).position);

                    switch (Input.GetTouch(0).phase)
                    {
                        case TouchPhase.Began:
                            Debug.Log(0);
                            TouchStart();
                            break;
                        case TouchPhase.Ended:
                        case TouchPhase.Canceled:
                            TouchEnd();
                            break;
                        default:
                            TouchInProgress();
                            break;
                    }
                    // Saved after the phase handlers run, so TouchInProgress always compares
                    // against the previous frame's position.
                    _lastTouchPos = _currentTouchPos;
                }
            }
        }

        private void TouchStart()
        {
            // The cast starts at z -100 and runs 300 units along +z with radius 0.5, so it finds
            // colliders in that depth band around the touch's x and y.
            var _curPos = new Vector3(_currentTouchPos.x, _currentTouchPos.y, -100f);
            var _rayCastResult = Physics.SphereCastAll(_curPos, 0.5f, Vector3.forward, 300f).ToList();
    
            // The touch counts only if one of the hits is this object's own collider.
            _isTouchScrollableArea = _rayCastResult.FindIndex(a => a.collider == GetComponent<Collider>()) >= 0;

            if (_isTouchScrollableArea)
            {
                _isButtonsLocked = false;
                // The buttons are turned back on at each new touch because the previous drag may
                // have locked them.
                _buttons.ForEach(a => a.SetActive(true));

                // Stops a coast tween left running on this object by the previous release.
                LeanTween.cancel(gameObject);
                _touchStartPos = _currentTouchPos;
                _isFirstUpdate = true;

                // The first sample comes after 0.05 s, then one every _cameraOffsetUpdateRate
                // seconds until TouchEnd cancels the sampling.
                InvokeRepeating("UpdateCameraOffset", 0.05f, _cameraOffsetUpdateRate);
            }
        }

        private void TouchInProgress()
        {
            if (_isTouchScrollableArea)
            {
                // Once the vertical drag exceeds _blockButtonDelta, the buttons stay off until the
                // next TouchStart, so a drag does not also count as a press.
                if(Mathf.Abs(_currentTouchPos.y - _touchStartPos.y) > _blockButtonDelta && !_isButtonsLocked)
                {
                    _isButtonsLocked = true;
                    _buttons.ForEach(a => a.SetActive(false));
                }
                RoomGoToNewPos(_currentTouchPos.y - _lastTouchPos.y);
            }
        }

        private void TouchEnd()
        {
            if (_isTouchScrollableArea)
            {
                float _targetSpeed = _cameraSpeedY;
                // With no second sample, the release speed falls back to the whole drag distance,
                // clamped.
                if(!_isSectondUpdateExists)
                {
                    _targetSpeed = ClampScrollSpeed(_currentTouchPos.y - _touchStartPos.y);
                }
                // The tween runs from the release speed down to 0 over _swypeEndedTime, and each
                // value is applied as an offset, so the container slows to a stop. It is tied to
                // gameObject so TouchStart can cancel it.
                LeanTween.value(gameObject, _targetSpeed, 0f, _swypeEndedTime).setEase(_swypeEndedEaseType).setOnUpdate((float a) =>
                {
                    RoomGoToNewPos(a);
                });
                CancelInvoke("UpdateCameraOffset");
            }
        }

        /// <summary>
        /// The upper limit is _scrollBorderY + (CurrentScreenRatio - EtalonScreenRatio) *
        /// _addOnIpad. For example, border 1 and ratio difference 0.2 with 10.5 give 3.1; the lower
        /// limit is the start height.
        /// </summary>
        private void RoomGoToNewPos(float offset)
        {
            var _newPosY = Mathf.Clamp(_scrollContainer.localPosition.y + offset,
                                       _startPos.y,
                                       _scrollBorderY + (PopupWindowPlatformController.CurrentScreenRatio - 
                                                         PopupWindowPlatformController.EtalonScreenRatio) * _addOnIpad);
            _scrollContainer.localPosition = new Vector3(_scrollContainer.localPosition.x, _newPosY, _scrollContainer.localPosition.z);
        }

        /// <summary>
        /// Sets an absolute height, clamped to the same range as dragging.
        /// </summary>
        public void RoomSetNewPos(float newPos)
        {
            var _newPosY = Mathf.Clamp(newPos,
                                       _startPos.y,
                                       _scrollBorderY + (PopupWindowPlatformController.CurrentScreenRatio -
                                                         PopupWindowPlatformController.EtalonScreenRatio) * _addOnIpad);
            _scrollContainer.localPosition = new Vector3(_scrollContainer.localPosition.x, _newPosY, _scrollContainer.localPosition.z);
        }

        /// <summary>
        /// Jumps straight to the upper limit.
        /// </summary>
        public void RoomGoToEndPos()
        {
            var _newPosY = _scrollBorderY + (PopupWindowPlatformController.CurrentScreenRatio -
                                             PopupWindowPlatformController.EtalonScreenRatio) * _addOnIpad;
            _scrollContainer.localPosition = new Vector3(_scrollContainer.localPosition.x, _newPosY, _scrollContainer.localPosition.z);
        }

        /// <summary>
        /// This tween is not clamped. It runs on the container, so the cancel in TouchStart, which
        /// targets this object, does not stop it.
        /// </summary>
        public void AutomaticScrollToPos(float newPos, float time)
        {
            LeanTween.moveLocalY(_scrollContainer.gameObject, newPos, time).setEase(LeanTweenType.linear);
        }

        private float ClampScrollSpeed(float speed)
        {
            return Mathf.Clamp(speed, -_maxScrollSpeed, _maxScrollSpeed);
        }

        public void SetPlatformControllKoef(float koef)
        {
            _platformControllKoef = koef;
        }
    }
}
