/// <summary>
/// Standard achievements are 0 and incremental achievements are 1.
/// </summary>
public enum GPAchievementType
{
	TYPE_STANDARD,
	TYPE_INCREMENTAL
}
