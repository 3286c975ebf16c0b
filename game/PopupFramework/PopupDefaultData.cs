/*
 * Serializable popup animation settings: the animated object, show and hide transforms, a duration
 * and a LeanTween easing type.
 */
using System;
using UnityEngine;

namespace PopupFramework
{
	[Serializable]
	public struct PopupDefaultData
	{
		public GameObject AnimatedObject;

		public Transform ShowPosition;

		public Transform HidePosition;

		public float AnimationTime;

		public LeanTweenType TweenType;
	}
}
