/*
 * Flags where All (3) combines Objects (1) and Arrays (2), while Auto (4) is a separate bit.
 */
using System;

namespace Newtonsoft.Json
{
	[Flags]
	public enum TypeNameHandling
	{
		None,
		Objects,
		Arrays,
		Auto = 4,
		All = 3
	}
}
