/*
 * Flags where All (3) equals Objects (1) combined with Arrays (2).
 */
using System;

namespace Newtonsoft.Json
{
	[Flags]
	public enum PreserveReferencesHandling
	{
		None,
		Objects,
		Arrays,
		All
	}
}
