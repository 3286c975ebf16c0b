/*
 * Handling of missing members: Ignore (0) or Error (1).
 */
namespace Newtonsoft.Json
{
	public enum MissingMemberHandling
	{
		Ignore,
		Error
	}
}
