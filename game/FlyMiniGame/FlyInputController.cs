/*
 * Turns player input into static events. Taps on the left and right UI items raise OnMoveSide. In
 * keyboard mode, releasing the arrows or A/D raises OnMoveSide, and Space raises OnBeatUsed.
 * Update calls whichever routine _inputMethod holds. Init sets it to TouchInput, whose body is
 * empty, so in that mode only the UI items move the player. Because the events are static,
 * listeners subscribe on the class itself.
 */
using System;
using UnityEngine;

namespace FlyMiniGame
{
    public sealed class FlyInputController : AbstractInputController
    {
        public static event Action<InputSide> OnMoveSide;
        public static event Action OnBeatUsed;

        [SerializeField] private tk2dUIItem _left;
        [SerializeField] private tk2dUIItem _rigth;

        private Vector3 _initTouch;

        private bool IsControlActive = true;
        
        private float _maxSwipeMagnitude = 1f;
        
        protected override void Init()
        {
            _inputMethod = TouchInput;
        }

        void OnEnable()
        {
            _left.OnDown += MoveLeft;
            _rigth.OnDown += MoveRigth;
        }

        void OnDisable()
        {
            _left.OnDown -= MoveLeft;
            _rigth.OnDown -= MoveRigth;
        }
        
        protected override void KeyboardInput()
        {
            // Keys act on release, and only one branch fires per frame, with left taking priority
            // over right and Space.
            if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.A))
            {
                if (OnMoveSide != null) OnMoveSide(InputSide.Left);
            }
            else if (Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.D))
            {
                if (OnMoveSide != null)  OnMoveSide(InputSide.Right);
            }
            else if (Input.GetKeyUp(KeyCode.Space))
            {
                Beat();
            }
        }
        
        protected override void TouchInput()
        {
            
        }
        private void Beat()
        {
            if (OnBeatUsed != null) OnBeatUsed();
        }
        private void Update()
        {
            _inputMethod();
        }

        private void MoveLeft()
        {
            if (OnMoveSide != null) OnMoveSide(InputSide.Left);
        }

        private void MoveRigth()
        {
            if (OnMoveSide != null) OnMoveSide(InputSide.Right);
        }
    }
}
