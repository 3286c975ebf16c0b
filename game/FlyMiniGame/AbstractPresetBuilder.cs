/*
 * Serializable builder that pools obstacles from one prefab and feeds spawn presets to a spawner.
 * InitBuilder must run first: it creates the pool with five preloaded objects, keeps the spawner
 * and starts BuildPreset on the spawner's coroutine runner. While the spawner runs, BuildPreset
 * builds a preset every SpawnTick seconds. Each preset holds a random count, the pool getter, this
 * builder as manager and the candidate lines. Rare builders post to the spawner's rare queue.
 * Obstacles come back through FreeObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace FlyMiniGame
{
    [Serializable]
    public class AbstractPresetBuilder : IPoolManager<FlyObstacle>
    {
        private const uint preloadedObjectCount = 5;

        [SerializeField] protected GameObject _prefab;
        [SerializeField] protected float _spawnTick = 0.1f;
        [SerializeField] protected float _nextSpawnTime = 1f;
        [SerializeField] protected int _maxSpawnCount = 3;
        [SerializeField] protected int _chanceToSpawnZero;
        [SerializeField] protected List<FlyGameController.RunnerLine> _spawnLines;
        [SerializeField] protected bool IsRareElement;

        protected GenericPool<FlyObstacle> _pool;
        protected AbstractSpawner _spawner;

        public float SpawnTick
        {
            get { return _spawnTick; }
        }

        public virtual void InitBuilder(AbstractSpawner sp)
        {
            _pool = new GenericPool<FlyObstacle>(_prefab, preloadedObjectCount);
            _spawner = sp;
            _spawner.StartCoroutine(BuildPreset());
        }

        public IEnumerator BuildPreset()
        {
            // StopSpawn stops this loop along with the spawner's own.
            while (_spawner.IsRunning)
            {
                yield return new WaitForSeconds(SpawnTick);

                if (_spawner.CanQueued)
                {
                    CreatePreset();
                }
            }
        }

        protected virtual void CreatePreset()
        {
            // Integer Random.Range excludes its upper bound, so the count runs from 0 to
            // _maxSpawnCount inclusive; for example, 3 gives 0 to 3.
            int amountToSpawn = Random.Range(0, _maxSpawnCount + 1);

            // chance lies in 0..99, so _chanceToSpawnZero works as a percentage. At 30 an empty
            // preset is forced about 30 times in 100; at 0 never, and at 100 or more always.
            int chance = Random.Range(0, 100);
            if (chance < _chanceToSpawnZero)
            {
                amountToSpawn = 0;
            }

            var preset = new SpawnPreset(amountToSpawn, _pool.GetObjectFromPool, this, _nextSpawnTime, _spawnLines);
            _spawner.AddPreset(preset, IsRareElement);
        }

        /// <summary>
        /// Only objects the pool reports as active are told to stop; pooled idle ones are left
        /// alone.
        /// </summary>
        public void StopActiveObjects()
        {
            List<FlyObstacle> listOfAllActiveObstacles = _pool.GetAllActiveObjects();

            foreach (FlyObstacle obj in listOfAllActiveObstacles)
            {
                obj.StopMoving();
            }
        }

        public void FreeObject(FlyObstacle obj)
        {
            _pool.ReleaseObject(obj);
        }
    }
}
