/// <summary>
/// Package delivery mode, where RELIABLE is 0 and UNRELIABLE is 1.
/// </summary>
public enum GP_RTM_PackageType
{
	RELIABLE,
	UNRELIABLE
}
