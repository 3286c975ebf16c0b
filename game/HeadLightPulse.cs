/*
 * Sets the head-light material's grey at start. At or above the energy border given by
 * TamaCharacterStateController, it ping-pongs between the low and high values; otherwise it stays
 * at the low value.
 */
using Tamagochi;
using UnityEngine;

public class HeadLightPulse : MonoBehaviour 
{
	[SerializeField]
	private Material _selfLight;
	[SerializeField]
	private float _lowCol = 0.45f;
	[SerializeField]
	private float _highCol = 0.69f;
	[SerializeField]
	private float _animTime = 1f;

	private void Start() 
	{
		if (GlobalValues.Energy >= TamaCharacterStateController.instance.GetHeadAnimPulsBorder())
		{
			Pulse();
		}
		else
		{
			SetDefault();
		}
	}

	void Pulse()
	{
		LeanTween.value(gameObject, _lowCol, _highCol, _animTime).setEase(LeanTweenType.linear).
		setOnUpdate((float value) =>
		{
			_selfLight.color = new Color(value, value, value);
		}).setLoopPingPong();
	}

	void SetDefault()
	{
		_selfLight.color = new Color(_lowCol, _lowCol, _lowCol);
	}
}
