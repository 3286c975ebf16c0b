/*
 * Side an item sits on, where Left is 0 and Right is 1.
 */
namespace RopeMiniGame
{
	public enum ItemSide
	{
		Left,
		Right
	}
}
