/*
 * Serializable record of one spawn batch. It holds how many objects to spawn, a delegate that
 * yields each FlyObstacle, the builder that serves as their pool manager, the delay between
 * objects and the lines they can be placed on.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace FlyMiniGame
{
    [Serializable]
    public class SpawnPreset
    {
        public delegate FlyObstacle GetObjectRefDelegate();
        public GetObjectRefDelegate GetRefHandler;

        public IPoolManager<FlyObstacle> Manager;
        public List<FlyGameController.RunnerLine> SpawnPositions;
       
        public SpawnPreset(int newCount, GetObjectRefDelegate delegateFunc, 
                           AbstractPresetBuilder newManager, float timeToNextSpawn,
                           List<FlyGameController.RunnerLine> newSpawnPositions)
        {
            Count = newCount;
            GetRefHandler = delegateFunc;
            // The builder is stored as an IPoolManager<FlyObstacle>, so an AbstractPresetBuilder
            // must implement that interface for this assignment to compile.
            Manager = newManager;
            TimeToSpawnNextObject = timeToNextSpawn;
            SpawnPositions = newSpawnPositions;
        }

        public int Count { get; private set; }
        public float TimeToSpawnNextObject { get; private set; }

    }
}
