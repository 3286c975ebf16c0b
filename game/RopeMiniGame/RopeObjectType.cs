/*
 * Rope object kinds, with Obstacle at 0 and the three pickups from 1 to 3.
 */
namespace RopeMiniGame
{
	public enum RopeObjectType
	{
		Obstacle,
		Key,
		Energy,
		Health
	}
}
