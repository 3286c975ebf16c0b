/*
 * Rope object group, either Obstacle (0) or Bonus (1).
 */
namespace RopeMiniGame
{
	public enum RopeObjectGroup
	{
		Obstacle,
		Bonus
	}
}
