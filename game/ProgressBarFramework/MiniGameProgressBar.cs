/*
 * Moves the target up from start by progress times bar length, clamped between 0 and the end's y;
 * e.g. start y 0, length 4 and progress 0.5 give y 2.
 */
using UnityEngine;

namespace ProgressBarFramework
{
    public class MiniGameProgressBar : AbstractProgressBar
    {

        public override void SetProgress(float progress)
        {
            float newY = Mathf.Clamp(_start.localPosition.y + _progressBarLenght * progress, 0f, _end.localPosition.y);
            _progressTarget.localPosition = new Vector3(_start.localPosition.x, newY, _progressTarget.localPosition.z);
            ProgressBarChanged();
        }
    }
}
