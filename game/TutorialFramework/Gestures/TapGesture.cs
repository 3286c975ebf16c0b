/*
 * A gesture whose animation step does nothing, so Animate only stores the release callback.
 */
using UnityEngine;

namespace TutorialFramework.Gestures
{
    public class TapGesture : AbstractGesture
    {
        protected override void GestureAnimation()
        {
        }
    }
}
