/// <summary>
/// Two tag names for objects: Player and BodyPart.
/// </summary>
public enum GameTags
{
	Player,
	BodyPart
}
