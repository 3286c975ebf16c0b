/*
 * After the component is enabled, sets a random sprite from a random preset and a random sorting
 * order.
 */
using UnityEngine;

public class DefaultSpriteChanger : MonoBehaviour
{
	[SerializeField] protected SpritePreset[] _presets;
	[SerializeField] protected tk2dSprite _mainSprite;
	[SerializeField] protected LayerBounds _layerBounds;
	[SerializeField] bool _ignorePresets;

	void OnEnable()
	{
		// The call runs 0.2 s later. With _ignorePresets it is scheduled even with no presets,
		// which only matters to subclasses that override SetNewSprite.
		if(_presets.Length>0 || _ignorePresets)
			Invoke("SetNewSprite", 0.2f);
	}

	protected virtual void SetNewSprite()
	{
		if (_mainSprite != null && _presets.Length > 0)
		{
			var preset = _presets[Random.Range(0,_presets.Length)];
			var index = preset.indexes[Random.Range(0, preset.indexes.Length)];
			_mainSprite.SetSprite(preset.collection, index);
			_mainSprite.SortingOrder = _layerBounds.GetRandomValue();
		}
	}

	[System.Serializable]
	protected struct LayerBounds
	{
		public int MinOrderValue;
		public int MaxOrderValue;

		public int GetRandomValue()
		{
			// The int overload excludes the max, so bounds 2 and 5 give 2, 3 or 4.
			return UnityEngine.Random.Range(MinOrderValue, MaxOrderValue);
		}
	}
}
