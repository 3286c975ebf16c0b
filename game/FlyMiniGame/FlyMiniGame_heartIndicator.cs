/*
 * Shows GlobalValues.Health as a row of heart objects, animated with LeanTween scale tweens. At
 * Start, hearts whose index is below the health are shown and pushed onto the active stack; the
 * rest are hidden on the inactive stack. From then until destroyed, the component listens to
 * GlobalValues.OnValuesChanged. Each notification moves at most one heart between the stacks, so a
 * jump of several points is only caught up over later notifications.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace FlyMiniGame
{
    public class FlyMiniGame_heartIndicator : MonoBehaviour
    {
        private const float animateTime = 0.5f;
        
        [SerializeField] private GameObject[] _hearts;

        private Stack<GameObject> _activeHearts;
        private Stack<GameObject> _inactiveHearts;
        
        void Start()
        {
            InitHearts();
        }

        private void InitHearts()
        {
            _activeHearts = new Stack<GameObject>();
            _inactiveHearts = new Stack<GameObject>();
            
            for (int i = 0; i < _hearts.Length; i++)
            {
                // For example, Health 2 with five hearts shows hearts 0 and 1. The stack order
                // makes the last shown heart the first one hidden.
                if (i < GlobalValues.Health)
                {
                    _hearts[i].SetActive(true);
                    _activeHearts.Push(_hearts[i]);
                }
                else
                {
                    _hearts[i].SetActive(false);
                    _inactiveHearts.Push(_hearts[i]);
                }
            }
            GlobalValues.OnValuesChanged += UpdateValuesHandler;
        }

        void OnDestroy()
        {
            GlobalValues.OnValuesChanged -= UpdateValuesHandler;
        }

        private void UpdateValuesHandler()
        {
            
            // Decreasing the count first stops the second check from also adding a heart in the
            // same call.
            if (GlobalValues.Health < _activeHearts.Count)
            {
                HideHeart();
            }
            
            if (GlobalValues.Health > _activeHearts.Count)
            {
                AddHeart();
            }
        }
        
        private void AddHeart()
        {
            if (_inactiveHearts.Count > 0)
            {
                var heart = _inactiveHearts.Pop();
                _activeHearts.Push(heart);
                // HideHeart leaves hearts active at scale zero, so activating here matters only
                // for hearts hidden at Start.
                heart.SetActive(true);
                // With estimated time the tween runs even when Time.timeScale is 0.
                LeanTween.scale(heart, Vector3.one, animateTime).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
            }
        }

        private void HideHeart()
        {
            if (_activeHearts.Count > 0)
            {
                var heart = _activeHearts.Pop();
                _inactiveHearts.Push(heart);
                LeanTween.scale(heart, Vector3.zero, animateTime).setEase(LeanTweenType.easeInBack).setUseEstimatedTime(true);
            }
        }
    }
}
