/*
 * Catchable object kinds: Key (0), Energy (1) and Object (2).
 */
using System;

namespace MiniGames.CatchTheObject.Data
{
	public enum CatchObjectType
	{
		Key,
		Energy,
		Object
	}
}
