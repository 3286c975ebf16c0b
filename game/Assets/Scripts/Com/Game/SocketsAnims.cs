/*
 * Rotates the left and right parts to the Z angles set in the inspector when Anim is called.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Game {
    /// <summary>
    /// Даный скрипт используется для сломанных розеток на корабле
    /// </summary>
    public class SocketsAnims : BrokenPartAbstractAnim {
        #region Private Serialize Fields

        [SerializeField] private GameObject _left;
        [SerializeField] private GameObject _right;
        [SerializeField] private float _leftAngle;
        [SerializeField] private float _rightAngle;

        #endregion

        protected override void StartAnimation() {
            // The angles are absolute targets, not offsets, and both rotations start together and
            // last one second.
            LeanTween.rotateZ(_left, _leftAngle, 1f);
            LeanTween.rotateZ(_right, _rightAngle, 1f);
        }
    }
}
