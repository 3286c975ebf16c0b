/*
 * Loops the object's colour: it tweens to the end colour, back to the start colour, pauses, then
 * repeats. With the default values one cycle lasts 5 s.
 */
using System.Collections;
using UnityEngine;

public class UniPulse : MonoBehaviour 
{
	#region fields
	[SerializeField]
	private Color _initColor;
	[SerializeField]
	private Color _endColor;
	[SerializeField]
	private float _transitionTime = 1f;
	[SerializeField]
	private float _waitTime = 3f;
	#endregion

	#region Methods

	private void Start()
	{
		Colorize();
	}

	private void Colorize()
	{
		LerpColorForward(_initColor, _endColor);
	}

	private void LerpColorForward(Color from, Color to)
	{
		LeanTween.color(gameObject, to, _transitionTime).setEase(LeanTweenType.linear).setFromColor(from).
			setOnComplete(() =>
			{
				LerpColorBackward(to, from);
			});
	}

	private void LerpColorBackward(Color from, Color to)
	{
		LeanTween.color(gameObject, to, _transitionTime).setEase(LeanTweenType.linear).setFromColor(from).
			setOnComplete(() =>
			{
				// The pause coroutine needs an active object, so the loop stops if the object is
				// inactive when the backward tween ends.
				if (gameObject.activeSelf)
				{
					StartCoroutine(LerpColorSubCoroutine(to, from));
				}
			});
	}

	private IEnumerator LerpColorSubCoroutine(Color from, Color to)
	{
		yield return new WaitForSeconds(_waitTime);

		LerpColorForward(from, to);
	}

	#endregion
}
