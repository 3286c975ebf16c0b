/*
 * Reads mouse input each frame while controls are enabled. A drag past a small threshold becomes
 * one up or down swipe, and a release without a swipe becomes a click on a body part found by
 * raycast. Results go out through static events that player controllers subscribe to.
 * KeyboardInput raises side-move events from the arrow keys only if it is assigned as the input
 * method.
 */
using System;
using UnityEngine;

namespace Tamagochi
{
    public class TamaInputController : AbstractInputController
    {

        public static event Action<InputSide> OnSwipe;
        public static event Action<BodyPart> OnClick;
        public static event Action<InputSide> OnSideMove;

        /// <summary>
        /// The threshold applies to the distance between ray origins in world units, not to screen
        /// pixels.
        /// </summary>
        private const float _swipeMagnitude = 0.01f;
        private const string _bodyTag = "BodyPart";

        public static TamaInputController instance;
        private Vector3 _initPoint;
        private Vector3 _lastPoint;

        public bool IsControlsEnabled { get; private set; }
        private bool IsInputEnabled = true;

        protected override void Init()
        {
 
            instance = this;
            _inputMethod = MouseInput;
            SetControlState(true);
        }

        private bool IsHitCollider(Vector3 inputPos, string checkTag, out RaycastHit hit)
        {
            Ray ray = CastedRay(inputPos);
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider != null && (hit.collider.CompareTag(checkTag)))
                
                {

                    return true;
                }
                return false;
            }
            return false;
        }

        protected override void MouseInput()
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The press point is a ray origin, so drag distance is measured in world space.
                _initPoint = CastedRay(Input.mousePosition).origin;
            }

            if (Input.GetMouseButton(0) && IsInputEnabled)
            {
                Vector3 point = CastedRay(Input.mousePosition).origin;
                Vector3 distanceInPoints = point - _initPoint;
                if (distanceInPoints.magnitude > _swipeMagnitude)
                {
                    Debug.Log("Swiped");
                    // The flag blocks further swipes during this press and makes the release skip
                    // the click, and the release then re-enables it. A horizontal-only drag past
                    // the threshold consumes the press without raising any event.
                    IsInputEnabled = false;
                    if (distanceInPoints.y > 0)
                    {
                        if (OnSwipe != null)
                        {
                            OnSwipe(InputSide.Up);
                        }
                    }
                    else if (distanceInPoints.y < 0)
                    {
                        if (OnSwipe != null)
                        {
                            OnSwipe(InputSide.Down);
                        }
                    }
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                if (IsInputEnabled)
                {
                    ClickEvent(Input.mousePosition);
                }
                else
                {
                    IsInputEnabled = true;
                }
            }

        }

        private void ClickEvent(Vector3 inputPos)
        {
            RaycastHit hit;
            if (IsHitCollider(inputPos, _bodyTag, out hit))
            {
                // Every collider tagged BodyPart needs a TamaFixikBodyPart component for this call
                // to return a part.
                TamaFixikBodyPart _part = hit.collider.GetComponent<TamaFixikBodyPart>();
                if (OnClick != null)
                {
                    OnClick(_part.GetBodyPart());
                }

            }
        }


        protected override void KeyboardInput()
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                if (OnSideMove != null)
                {
                    OnSideMove(InputSide.Left);
                }
            }
            else if (Input.GetKey(KeyCode.RightArrow))
            {
                if (OnSideMove != null)
                {
                    OnSideMove(InputSide.Right);
                }
            }
        }

        public void SetControlState(bool newState)
        {
            IsControlsEnabled = newState;
        }


        void Update()
        {
            if (IsControlsEnabled)
            {
                if (_inputMethod != null)
                {
                    // Init assigns MouseInput, so KeyboardInput runs only if something else
                    // assigns it.
                    _inputMethod();
                }
            }
        }

    }
}
