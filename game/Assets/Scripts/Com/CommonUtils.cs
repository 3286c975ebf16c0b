/*
 * Fades a list of tk2d sprites or text labels from one color to another by running a linear
 * LeanTween value tween on the given object over the given time.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Assets.Scripts.Com
{
	public class CommonUtils : MonoBehaviour
	{
		public static void LerpSpriteColor(GameObject go, Color startColor, Color endColor, float time,
		                                   List<tk2dSprite> sprites)
		{
			LeanTween.value(go, startColor, endColor, time).setEase(LeanTweenType.linear).setOnUpdateColor((Color color) =>
			{
				// Each tween update writes the same interpolated color to every item in the list.
				sprites.ForEach(a => a.color = color);
			});
		}
		
		public static void LerpSpriteColor(GameObject go, Color startColor, Color endColor, float time,
		                                   List<tk2dTextMesh> labels)
		{
			LeanTween.value(go, startColor, endColor, time).setEase(LeanTweenType.linear).setOnUpdateColor((Color color) =>
			{
				labels.ForEach(a => a.color = color);
			});
		}
	}
}
