/*
 * Base for broken-part animations: Anim runs the StartAnimation that each subclass supplies.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Game {
    public abstract class BrokenPartAbstractAnim : MonoBehaviour {
        public void Anim() {
            StartAnimation();
        }

        protected abstract void StartAnimation();
    }
}
