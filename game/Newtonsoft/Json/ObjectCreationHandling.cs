/*
 * Object creation modes: Auto (0), Reuse (1) and Replace (2).
 */
namespace Newtonsoft.Json
{
	public enum ObjectCreationHandling
	{
		Auto,
		Reuse,
		Replace
	}
}
