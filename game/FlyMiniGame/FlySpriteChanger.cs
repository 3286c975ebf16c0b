/*
 * Gives an object a random look each time it is enabled. It picks either an id from _spriteToUse,
 * or a random preset and one of its indexes. It applies the choice to the main sprite and the
 * shadow and draws a random sorting order. Optionally it sets a random z rotation, then
 * repositions the shadow.
 */
using Random = UnityEngine.Random;

using UnityEngine;

namespace FlyMiniGame
{
	public class FlySpriteChanger : MonoBehaviour
	{
		// Config
		[SerializeField]
		private int[] _spriteToUse;
		[SerializeField]
		private SpritePreset[] _presets;
		[SerializeField]
		private tk2dSprite _mainSprite;
		[SerializeField]
		private tk2dSprite _shadow;
		[SerializeField]
		private bool _IsRandomRotated;
		[SerializeField]
		private bool _usePresets;
		[SerializeField]
		private LayerBounds _layerBounds;
		
		[System.Serializable]
		private struct LayerBounds
		{
			public int MinOrderValue;
			public int MaxOrderValue;

			public int GetRandomValue()
			{
				// Integer Range excludes MaxOrderValue, and equal bounds return that value.
				return Random.Range(MinOrderValue, MaxOrderValue);
			}	
		}
		
		//Const
		private readonly Vector3 _shadowCorrection = new Vector3(-0.14f, -0.42f, 0.1f);
		
		private void OnEnable()
		{
			if (!_usePresets)
			{
				SetNewSprite();
			}
			else
			{
				SetNewSpriteFromPreset();
			}
			if (_IsRandomRotated)
			{
				SetNewRotation();
			}
		}

		private void SetNewSprite()
		{
			// The same id goes to the shadow, so it always matches the main sprite.
			int i = _spriteToUse[Random.Range(0, _spriteToUse.Length)];
			_mainSprite.SetSprite(i);
			_mainSprite.SortingOrder = _layerBounds.GetRandomValue();
			if (_shadow != null)
			{
				_shadow.SetSprite(i);
			}
		}

		private void SetNewSpriteFromPreset()
		{
			var preset = _presets[Random.Range(0, _presets.Length)];
			int i = preset.indexes[Random.Range(0, preset.indexes.Length)];
			_mainSprite.SetSprite(preset.collection, i);
			_mainSprite.SortingOrder = _layerBounds.GetRandomValue();
			if (_shadow != null)
			{
				_shadow.SetSprite(preset.collection, i);
			}
		}

		private void SetNewRotation()
		{
			// Integer overload: whole degrees from -180 to 179.
			Quaternion quaternionRotation = Quaternion.Euler(0.0F, 0.0F, Random.Range(-180, 180));
			_mainSprite.transform.localRotation = quaternionRotation;
			if (_shadow != null)
			{
				// Takes the point at _shadowCorrection from the sprite in world space and converts
				// it into the main sprite's local space. The result becomes the shadow's local
				// position.
				Vector3 shadowPos = _mainSprite.transform.InverseTransformPoint(_mainSprite.transform.position+ _shadowCorrection);
				_shadow.transform.localPosition = shadowPos;
			}
		}
	}
}
