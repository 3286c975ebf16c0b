/*
 * Turns held arrow keys or a held mouse button into OnMoveSide events every frame; Init selects
 * mouse input.
 */
using System;
using UnityEngine;

namespace RopeMiniGame
{
    public class RopeInputController : AbstractInputController
    {
        public static event Action<InputSide> OnMoveSide;

        protected override void Init()
        {
            _inputMethod = MouseInput;
        }

        /// <summary>
        /// Left takes priority when both arrows are held.
        /// </summary>
        protected override void KeyboardInput ()
        {
            if (Input.GetKey(KeyCode.LeftArrow)) {
                if (OnMoveSide != null) {
                    OnMoveSide(InputSide.Left);
                }   
            } else if (Input.GetKey(KeyCode.RightArrow))
            {
                if (OnMoveSide != null) {
                    OnMoveSide(InputSide.Right);
                }
            }
        }

        protected override void MouseInput() {
            // Fires every frame while the button is held; RopeGameController ignores steps until
            // its cooldown ends.
            if (Input.GetMouseButton(0)) {
                // A press whose ray origin has x above 0 counts as right; 0 and below count as
                // left.
                if (CastedRay(Input.mousePosition).origin.x > 0) {
                    if (OnMoveSide != null) {
                        OnMoveSide(InputSide.Right);
                    }
                } else {
                    if (OnMoveSide != null) {
                        OnMoveSide(InputSide.Left);
                    }
                }                
            }
        }

        void Update()
        {
            _inputMethod();
        }
    }
}
