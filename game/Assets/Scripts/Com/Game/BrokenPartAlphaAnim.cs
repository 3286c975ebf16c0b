/*
 * When Anim is called, tweens one colour from _fromColor to _toColor over _time seconds and pushes
 * it to two sprite groups, so one group fades one way while the other fades the opposite way.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Game {
    public class BrokenPartAlphaAnim : BrokenPartAbstractAnim {
        #region Private Serialize Fields

        [SerializeField] private List<tk2dSprite> _sprites;
        [SerializeField] private List<tk2dSprite> _spritesRevers;
        /// <summary>
        /// Tween length in seconds; the linear ease means the colour changes at a constant rate
        /// over this span.
        /// </summary>
        [SerializeField] private float _time = 0.5f;
        [SerializeField] private Color _fromColor = new Color(1, 1, 1, 1);
        [SerializeField] private Color _toColor = new Color(1, 1, 1, 1);

        #endregion

        protected override void StartAnimation() {
            LeanTween.value(gameObject, _fromColor, _toColor, _time).setEase(LeanTweenType.linear).setOnUpdate(color => {
                _sprites.ForEach(a => { a.color = color; });
                // Reverse sprites keep the tween's RGB but invert its alpha, so at alpha 0.25 the
                // first group shows 0.25 and this group shows 0.75.
                _spritesRevers.ForEach(a => { a.color = new Color(color.r, color.g, color.b, 1 - color.a); });
            });
        }
    }
}
