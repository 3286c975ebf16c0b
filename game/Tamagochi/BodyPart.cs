/*
 * Body parts, with Bolt last at value 6.
 */
namespace Tamagochi
{
	public enum BodyPart
	{
		Head,
		Torso,
		LeftArm,
		RightArm,
		LeftLeg,
		RightLeg,
		Bolt
	}
}
