/*
 * Wraps one target item with a caught flag that starts false and is set by the game controller.
 */
namespace MiniGames.CatchTheObject.Data
{
	public sealed class ItemToCatch
	{
		private ItemData _itemData;
		private bool _isCatched;

		public ItemToCatch(ItemData data)
		{
			_itemData = data;
			_isCatched = false;
		}

		public ItemData mData => _itemData;

		public bool IsCatched => _isCatched;

		public void SetCatchedState(bool isCatched)
		{
			_isCatched = isCatched;
		}
	}
}
