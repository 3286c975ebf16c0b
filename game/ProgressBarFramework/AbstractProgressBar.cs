/*
 * Base for progress bars that measures the local distance between a start and an end transform on
 * Awake. Subclasses place the target through SetProgress and call ProgressBarChanged to raise
 * OnProgressBarValueChanged.
 */
using UnityEngine;
using System;

namespace ProgressBarFramework
{
    public abstract class AbstractProgressBar : MonoBehaviour
    {
        [SerializeField]
        protected Transform
        _progressTarget,
        _start,
        _end;
        protected float _progressBarLenght;

        public event Action OnProgressBarValueChanged;

        private void Awake()
        {
            Init();
        }

        protected virtual void Init()
        {
            CalcLength();
        }

        private void CalcLength()
        {
            if (_start && _end)
            {
                // Straight-line length, e.g. start (0,0,0) and end (0,4,0) give 4; it stays 0 if
                // either endpoint is missing.
                _progressBarLenght = (_end.localPosition - _start.localPosition).magnitude;
            }
        }

        public abstract void SetProgress(float progress);

        protected void ProgressBarChanged()
        {
            if (OnProgressBarValueChanged != null)
            {
                OnProgressBarValueChanged();
            }
        }

    }
}
