/*
 * When Anim is called, moves and/or rotates one object in local space, depending on two inspector
 * flags.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Game {
    public class BrokenPartTransformAnim : BrokenPartAbstractAnim {
        #region Private Serialize Fields

        [SerializeField] private GameObject _object;
        [SerializeField] private bool _isMove;
        [SerializeField] private Vector3 _moveToPos;
        [SerializeField] private bool _isRotate;
        [SerializeField] private Vector3 _rotateToAngle;

        #endregion

        protected override void StartAnimation() {
            // Each enabled tween lasts a fixed one second with a linear ease. If both flags are
            // set, the move and the rotation run at the same time.
            if (_isMove) { LeanTween.moveLocal(_object, _moveToPos, 1).setEase(LeanTweenType.linear); }
            if (_isRotate) { LeanTween.rotateLocal(_object, _rotateToAngle, 1).setEase(LeanTweenType.linear); }
        }
    }
}
