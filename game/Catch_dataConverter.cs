/*
 * Editor context-menu tool that turns every sprite of the listed tk2d collections into an ItemData
 * record and saves the records to a text file.
 */
using System.Collections.Generic;
using MiniGames.CatchTheObject.Data;
using UnityEngine;


public class Catch_dataConverter : MonoBehaviour
{
    
	[SerializeField] private List<tk2dSpriteCollectionData> _spriteCollections;
	[SerializeField] private string PATH_TO_RESOURCE= string.Empty;
	private List<ItemData> _gameData = new List<ItemData>();
	

	[ContextMenu("Convert data")]
	private void ConvertToTXT()
	{
		// Ids keep counting across all collections: atlases with 3 and 4 sprites give ids 0–2,
		// then 3–6.
		int id = 0;
		_gameData.Clear();
		foreach (var atlas in _spriteCollections)
		{
			foreach (var sprite in atlas.spriteDefinitions)
			{
				ItemData wDataItem = new ItemData(id, sprite.name, PATH_TO_RESOURCE +atlas.spriteCollectionName);
				_gameData.Add(wDataItem);
				id++;
			}
		}
		FileSaver.SaveToFile(_gameData, "CathTheObject_gameData.txt", false, null);
	}
}
