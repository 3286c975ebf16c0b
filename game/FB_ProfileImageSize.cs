/// <summary>
/// Lists four profile image sizes, numbered 0 to 3 in declared order.
/// </summary>
public enum FB_ProfileImageSize
{
	large,
	normal,
	small,
	square
}
