/*
 * Kinds of fly mini-game object, with None last at 7.
 */
namespace FlyMiniGame
{
	public enum FlyObjectType
	{
		Health,
		Destructable,
		NonDestructable,
		Key,
		Trampoline,
		InvulnerabilityBonus,
		Energy,
		None
	}
}
