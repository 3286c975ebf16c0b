/*
 * Plays a build-up intro on Init by tweening a list of objects to their end points in order. Each
 * entry's TimeToNextAnimation sets the wait before the next entry starts, independent of its own
 * AnimationTime, so tweens can overlap when the wait is shorter. Rotating entries also spin around
 * z from 270 to 0 degrees over the same duration.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Tamagochi
{
    public class TamaSceneBuilderController : AbstractGameController
    {
        private enum TweenStates
        {
            Default,
            Rotating
        }

        [Serializable]
        private struct AnimatableObject
        {
            public GameObject AnimateObject;
            public Transform EndPoint;
            public float AnimationTime;
            public float TimeToNextAnimation;
            public TweenStates TState;
            public LeanTweenType easeType;
        }

        [SerializeField] private AnimatableObject[] _animationObjects;

        protected override void Init()
        {
            StartCoroutine(BuildScene());
        }

        private IEnumerator BuildScene()
        {
            foreach (var elem in _animationObjects)
            {
                switch (elem.TState)
                {
                    case TweenStates.Default:
                        TweenDefault(elem);
                        break;

                    case TweenStates.Rotating:
                        TweenRotating(elem);
                        break;
                }

                // The wait comes after each entry, including the last, so the coroutine ends one
                // delay after the final tween starts.
                yield return new WaitForSeconds(elem.TimeToNextAnimation);
            }
        }

        private void TweenDefault(AnimatableObject obj)
        {
            // The end point's localPosition becomes the object's target local position.
            LeanTween.moveLocal(obj.AnimateObject, obj.EndPoint.localPosition, obj.AnimationTime).setEase(obj.easeType);
        }

        private void TweenRotating(AnimatableObject obj)
        {
            TweenDefault(obj);
            // setFrom snaps the rotation to 270 before tweening linearly to 0, alongside the eased
            // move started just above.
            LeanTween.rotateZ(obj.AnimateObject, 0f, obj.AnimationTime).setEase(LeanTweenType.linear).setFrom(270f);
        }
    }
}
