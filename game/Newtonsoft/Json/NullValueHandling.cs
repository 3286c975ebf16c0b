/*
 * Null value handling, where Include is 0 and Ignore is 1.
 */
namespace Newtonsoft.Json
{
	public enum NullValueHandling
	{
		Include,
		Ignore
	}
}
