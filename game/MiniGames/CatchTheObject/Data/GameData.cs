/*
 * Tuning values: targets per batch and seconds between spawns.
 */
using System;


namespace MiniGames.CatchTheObject.Data
{
	[Serializable]
	public class GameData
	{
		public int ItemsToCatchCapacity = 5;
		public float SpawnTime = 2;
	}
}
