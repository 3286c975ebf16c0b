/*
 * Base spawner that drains queues of presets filled by builders and places pooled obstacles on
 * random lanes at the current speed. StartSpawn sets IsRunning, stores the speed, replaces both
 * queues, lets the subclass start its builders and then runs SpawnCicle. StopSpawn clears
 * IsRunning, stops this component's coroutines and lets the subclass stop its builders.
 * UpdateSpeed only affects objects placed after the call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FlyMiniGame
{
    public abstract class AbstractSpawner : MonoBehaviour
    {
        /// <summary>
        /// Wait used after an empty preset when _useFixedTime is set.
        /// </summary>
        private const float _nxtElemFixedTime = 0.4f;

        protected float _speed;

        [SerializeField] private bool _useFixedTime;

        private float _nullElementWaitTime;

        protected abstract void InitBuilders();
        protected abstract void StopBuilders();

        protected Queue<SpawnPreset> _spawnQueue = new Queue<SpawnPreset>();
        protected Queue<SpawnPreset> _rareQueue = new Queue<SpawnPreset>();

        /// <summary>
        /// Always true, so builders enqueue a preset on every tick, whatever the queue length.
        /// </summary>
        public bool CanQueued
        {
            get { return true; }
        }

        public bool IsRunning { get; private set; }

        public void StartSpawn(float defaultSpeed)
        {
            IsRunning = true;
            _speed = defaultSpeed;

            // Fresh queues drop any presets left from a previous run.
            _spawnQueue = new Queue<SpawnPreset>();
            _rareQueue = new Queue<SpawnPreset>();

            InitBuilders();
            StartCoroutine(SpawnCicle());
        }

        public void StopSpawn()
        {
            IsRunning = false;
            StopAllCoroutines();

            StopBuilders();
        }

        public void UpdateSpeed(float newSpeed)
        {
            _speed = newSpeed;
        }

        public void AddPreset(SpawnPreset newPreset, bool rare = false)
        {
            if (!rare)
            {
                _spawnQueue.Enqueue(newPreset);
            }
            else
            {
                _rareQueue.Enqueue(newPreset);
            }
        }

        private IEnumerator SpawnCicle()
        {
            while (IsRunning)
            {
                // Presets are only placed while the normal queue is non-empty. Rare presets alone
                // just wait, and the loop polls every 0.5 s.
                if (_spawnQueue.Count != 0)
                {
                    // A waiting rare preset takes the turn, and the normal preset stays queued.
                    SpawnPreset queueElem = _rareQueue.Count > 0 ? _rareQueue.Dequeue() : _spawnQueue.Dequeue();

                    // Only used for empty presets: 0.4 s with _useFixedTime, otherwise the
                    // preset's own TimeToSpawnNextObject.
                    _nullElementWaitTime = _useFixedTime ? _nxtElemFixedTime : queueElem.TimeToSpawnNextObject;

                    if (queueElem.Count > 0)
                    {
                        // Working copy of the preset's lanes. Each placement removes its lane, so
                        // one preset never puts two objects on the same lane.
                        List<FlyGameController.RunnerLine> tempLines = new List<FlyGameController.RunnerLine>(queueElem.SpawnPositions);
                        for (uint i = 0; i < queueElem.Count; i++)
                        {
                            CreateFromQueue(queueElem, ref tempLines);
                        }

                        // If lanes remain, one more rare preset adds a single object on a free
                        // lane. For example, 3 lanes and 2 objects leave 1 lane for it.
                        if ((tempLines.Count > 0) && _rareQueue.Count > 0)
                        {
                            SpawnPreset rareElem = _rareQueue.Dequeue();
                            CreateFromQueue(rareElem, ref tempLines);
                        }

                        yield return new WaitForSeconds(queueElem.TimeToSpawnNextObject);
                    }
                    else
                    {
                        yield return new WaitForSeconds(_nullElementWaitTime);
                    }
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                }
            }
        }

        /// <summary>
        /// Takes an object from the preset's getter and puts it at the start point of a random
        /// remaining lane. It then starts it at the current speed and gives it the preset's manager
        /// for later release. The chosen lane is removed from the caller's list.
        /// </summary>
        private void CreateFromQueue(SpawnPreset queueElem, ref List<FlyGameController.RunnerLine> tempLines)
        {
            var randomLine = tempLines[Random.Range(0, tempLines.Count)];

            FlyObstacle obj = queueElem.GetRefHandler();
            obj.transform.position = randomLine.initLinePoint.position;
            obj.Move(_speed, randomLine.initLinePoint);
            obj.SetManager(queueElem.Manager);
            tempLines.Remove(randomLine);
        }
    }
}
