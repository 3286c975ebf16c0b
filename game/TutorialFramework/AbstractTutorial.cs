/*
 * Base for mini-game tutorials that shows tap and swipe hint gestures taken from lazily built
 * pools and raises OnTutorialComplete when a subclass finishes. Each gesture is positioned,
 * animated and given the pool's ReleaseObject, so it can hand itself back when done. The delayed
 * tap overload stores the instant tap method in _gesture and starts a coroutine that repeats that
 * hint at the same position until coroutines are stopped.
 */
using UnityEngine;
using System.Collections;
using System;

namespace TutorialFramework
{
    public abstract class AbstractTutorial : MonoBehaviour
    {
        [SerializeField]
        private GameObject
        _tapPrefab,
        _swipePrefab;

        protected GenericPool<AbstractGesture>
        _tapGesturePool,
        _swipeGesturePool;

        public event Action OnTutorialComplete;

        private delegate void GestureDelegate(Vector3 newPosition);

        private GestureDelegate _gesture;

        public abstract void StartTutorial();

        protected virtual void ShowTapGesture(Vector3 newPosition)
        {
            if(_tapGesturePool == null)
            {
                _tapGesturePool = new GenericPool<AbstractGesture>(_tapPrefab, 1);
            }
            AbstractGesture tapGesture = _tapGesturePool.GetObjectFromPool();
            tapGesture.transform.position = newPosition;
            tapGesture.Animate(_tapGesturePool.ReleaseObject);
        }

        protected virtual void ShowSwipeGesture(Vector3 newPosition, Vector3 direction, float length)
        {
            if (_swipeGesturePool == null)
            {
                _swipeGesturePool = new GenericPool<AbstractGesture>(_swipePrefab, 1);
            }
            AbstractGesture swipeGesture = _swipeGesturePool.GetObjectFromPool();
            swipeGesture.transform.position = newPosition;
            // The swipe hint waits 0.5 s, then slides by direction times length over 1.4 s; e.g.
            // direction (1,0,0) with length 3 ends 3 units to the right.
            LeanTween.move(swipeGesture.gameObject, newPosition + direction * length, 1.4f).setDelay(0.5f).setEase(LeanTweenType.easeOutQuad);
            swipeGesture.Animate(_swipeGesturePool.ReleaseObject);
        }

        protected virtual void ShowTapGesture(Vector3 newPosition, float delay)
        {
            // The method-group conversion picks the one-argument overload, because GestureDelegate
            // takes only a position.
            _gesture = ShowTapGesture;
            StartCoroutine(ShowGesturesAt(newPosition, delay));
        }

        private IEnumerator ShowGesturesAt(Vector3 newPosition, float delay = 1f)
        {
            // Runs until the coroutine is stopped, e.g. by StopAllCoroutines in a subclass once
            // the player taps correctly.
            while (true)
            {
                if (_gesture != null)
                {
                    _gesture(newPosition);
                }
                // The wait is multiplied by timeScale. Example: delay 1 at timeScale 0.001 waits
                // 0.001 scaled seconds, which is about one real second, so hints keep repeating
                // while time is nearly frozen. While paused (timeScale 0) the next hint waits for
                // time to run again.
                yield return new WaitForSeconds(Time.timeScale > 0 ? delay * Time.timeScale : delay);
            }
        }

        protected void ClearAllGestures()
        {
            // There is nothing to release if no tap hint was ever shown.
            if (_tapGesturePool != null)
            {
                _tapGesturePool.ReleaseAllObjects();
            }
        }

        protected virtual void RaiseOnTutorialComplete()
        {
            if (OnTutorialComplete != null)
            {
                OnTutorialComplete();
            }
        }
    }
}
