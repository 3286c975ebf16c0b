/*
 * Base for tutorial hint animations. Animate stores the release callback and runs the subclass
 * animation, and CompleteAnimation passes the gesture back through that callback, which
 * AbstractTutorial sets to its pool's ReleaseObject.
 */
using UnityEngine;
using System;

namespace TutorialFramework
{
    public abstract class AbstractGesture : MonoBehaviour
    {
        [SerializeField]
        protected float _animationTime = 1f;
        protected Action<AbstractGesture> ReleaseCallback;

        public void Animate(Action<AbstractGesture> releaseCallback)
        {
            this.ReleaseCallback = releaseCallback;
            GestureAnimation();
        }

        protected abstract void GestureAnimation();

        protected virtual void CompleteAnimation()
        {
            if (ReleaseCallback != null)
            {
                ReleaseCallback(this);
            }
        }
    }
}
