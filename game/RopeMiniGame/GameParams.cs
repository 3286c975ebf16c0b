/*
 * Serializable rope climb tuning: climb time, block offset and height, obstacle and bonus creation
 * chances, and an added time value.
 */
using System;
using UnityEngine;

namespace RopeMiniGame
{
	[Serializable]
	public struct GameParams
	{
		public float ClimbTime;

		public Vector3 BlockDelta;

		public float BlockHeight;

		public float ObstacleCreationChance;

		public float BonusCreationChance;

		public float AddTimeValue;
	}
}
