using UnityEngine;

namespace Assets.Scripts.Com.Game {
    /// <summary>
    /// Даный скрипт используется в сцене интерьера корабля для сломанного колеса на пушке 
    /// </summary>
    public class CannonWheelAnim : BrokenPartAbstractAnim {
        #region Private Serialize Fields

        [SerializeField] private GameObject _bolt;

        #endregion

        protected override void StartAnimation() {
            // Only local Y is tweened, to 0.17 over one second, so the bolt's X and Z stay where
            // they were.
            LeanTween.moveLocalY(_bolt, 0.17f, 1).setEase(LeanTweenType.linear);
        }
    }
}
