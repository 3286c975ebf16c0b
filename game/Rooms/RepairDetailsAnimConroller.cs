/*
 * Plays a timed repair effect: StartAnim fades one sprite list out and another in, triggers the
 * animator, then raises a static end event. Each step is timed from the StartAnim call by its own
 * configured delay, so the values set their order. Awake must run first so the animator lookup is
 * cached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rooms
{
    public class RepairDetailsAnimConroller : MonoBehaviour
    {
        /// <summary>
        /// Static, so subscribers hear the end of every instance's animation.
        /// </summary>
        public static event Action OnRepairedAnimEnd;
        private const string AnimatorRepairedTrigger = "Repaired";
        private Animator _animator;

        [SerializeField]
        private List<tk2dSprite> _hideSprites = new List<tk2dSprite>();
        [SerializeField]
        private float _hideDelay;
        [SerializeField]
        private List<tk2dSprite> _showSprites = new List<tk2dSprite>();
        [SerializeField] 
        private float _showDelay = 0.1f;
        [SerializeField]
        private float _animatorDelay;
        [SerializeField]
        private float _totalAnimTime;

        private void Awake()
        {
            // Can be null without an Animator component, which StartAnimator checks.
            _animator = GetComponent<Animator>();
        }

        public void StartAnim()
        {
            // Each fade lasts 0.1 seconds and changes only alpha, keeping every sprite's colour.
            LeanTween.value(gameObject, 1, 0, 0.1f).
                setDelay(_hideDelay).
                setOnUpdate ((float alpha) => 
                { 
                    _hideSprites.ForEach(a => 
                    { 
                        a.color = new Color(a.color.r, a.color.g, a.color.b, alpha); 
                    }); 
                });

            LeanTween.value(gameObject, 0, 1, 0.1f).
                setDelay(_showDelay).
                setOnUpdate((float alpha) =>
                {
                    _showSprites.ForEach(a => 
                    { 
                        a.color = new Color(a.color.r, a.color.g, a.color.b, alpha);
                    });
                });

            // Invoke finds methods by name, so renaming StartAnimator or EndAnimation breaks these
            // calls without a compile error.
            Invoke("StartAnimator", _animatorDelay);

            Invoke("EndAnimation", _totalAnimTime);
        }

        private void StartAnimator()
        {
            if (_animator != null)
            {
                _animator.SetTrigger(AnimatorRepairedTrigger);
            }
        }

        private void EndAnimation()
        {
            Debug.Log("end anim");
            if (OnRepairedAnimEnd != null)
            {
                OnRepairedAnimEnd();
            }
        }
    }
}
