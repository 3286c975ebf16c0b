/// <summary>
/// Achievement visibility states, with unlocked 0 and hidden 2.
/// </summary>
public enum GPAchievementState
{
	STATE_UNLOCKED,
	STATE_REVEALED,
	STATE_HIDDEN
}
