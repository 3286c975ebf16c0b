/*
 * Color helpers: WithA keeps RGB and swaps the alpha, and GetVector3 drops the alpha so the RGB
 * length can be measured, as the lightning fade does.
 */
using UnityEngine;

namespace Assets.Scripts.Utility
{
    public static class ColorExtension
    {
        public static Color WithA(this Color color, float alpha)
        {
            return new Color(color.r, color.g, color.b, alpha);
        }

        public static Vector3 GetVector3(this Color color)
        {
            return new Vector3(color.r, color.g, color.b);
        }
    }
}
