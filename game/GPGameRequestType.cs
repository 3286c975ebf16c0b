/// <summary>
/// Request types numbered from 1, so TYPE_WISH is 2.
/// </summary>
public enum GPGameRequestType
{
	TYPE_GIFT = 1,
	TYPE_WISH
}
