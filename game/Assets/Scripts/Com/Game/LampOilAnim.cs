/*
 * After a one-second delay, swings the door to a local Z angle of -169 degrees over 0.3 seconds.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Game {
    public class LampOilAnim : BrokenPartAbstractAnim {
        #region Private Serialize Fields

        [SerializeField] private GameObject _door;

        #endregion

        protected override void StartAnimation() {
            LeanTween.rotateLocal(_door, new Vector3(0, 0, -169f), 0.3f).setEase(LeanTweenType.linear).setDelay(1);
        }
    }
}
