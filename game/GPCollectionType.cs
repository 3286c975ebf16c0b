/// <summary>
/// Collection scope, where GLOBAL is 0 and FRIENDS is 1.
/// </summary>
public enum GPCollectionType
{
	GLOBAL,
	FRIENDS
}
