/*
 * Sets a tk2d sprite from ItemData: the atlas is loaded through Resources.Load with AtlasName as
 * the path, and the sprite is chosen by name.
 */
using MiniGames.CatchTheObject.Data;
using UnityEngine;


namespace MiniGames.CatchTheObject.Views
{
	public class CatchObjectView : MonoBehaviour
	{
		[SerializeField] private tk2dSprite _spriteView;

		public tk2dSprite mSprite => _spriteView;
	
	
		public void SetSprite(ItemData data)
		{
			var wCollectionData =  Resources.Load<tk2dSpriteCollectionData>(data.AtlasName);
			_spriteView.SetSprite(wCollectionData, data.SpriteName);
		}
	}
}
