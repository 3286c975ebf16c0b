/*
 * Runs three independent timers, started in Awake, that spawn bonuses, keys and the tesla for the
 * lamp game. Each timer method reschedules itself with Invoke on every run, but spawns only while
 * _isGameActive is true, which other code sets through the static SetState. Energy, heart and bomb
 * picks come from percentage bands in _energyAndHeartSpawnChance. The key delay depends on the
 * current key count. Spawned bonuses tween across the screen from one side to the other and are
 * destroyed on arrival.
 */
using UnityEngine;
using System.Collections.Generic;
using FlyMiniGame;
using System.Linq;
using System;

namespace LampsMiniGame {
    public class LampsBonusSpawner : MonoBehaviour
    {
        [Serializable]
        class SpawnChance
        {
            public GameObject BonusPrefab;
            public LampBonusObject.BonusType Bonus;
            public int Min;
            public int Max;
        }

        private static LampsBonusSpawner _instance;

        [SerializeField]
        private float _energyAndHeartMoveTime;

        [SerializeField]
        private SpawnRate _energyAndHeartSpawnRate;
        [SerializeField]
        private List<SpawnChance> _energyAndHeartSpawnChance;
        [SerializeField]
        private float _keyMoveTime;
        [SerializeField]
        private GameObject _keyPrefab;
        [SerializeField]
        private KeyPresetBuilder.SpawnTickTable[] _keySpawnTable;
        [SerializeField]
        private LampTesla _tesla;
        [SerializeField]
        private BombObject _bomb;

        private bool _isGameActive;

        private void Awake()
        {
            StartSpawn();
        }

        /// <summary>
        /// Finds the scene instance on first use and caches it; a LampsBonusSpawner must exist in
        /// the scene.
        /// </summary>
        public static void SetState(bool state)
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType<LampsBonusSpawner>();
            }
            _instance._isGameActive = state;
        }

        private void StartSpawn()
        {
            Invoke("SpawnEnergyAndHeart", 5.0f);
            Invoke("SpawnKey", GetKeySpawnTime());
			Invoke("SpawnTesla", UnityEngine.Random.Range(10.0f, 30.0f));
		}

        private void StopSpawn()
        {
            _isGameActive = false;
        }

		private void SpawnEnergyAndHeart()
		{
			if (_isGameActive)
			{
				// The roll runs from 0 to 99, and an entry matches when Min <= roll < Max. With
				// bands 0–70 and 70–100, a roll of 70 falls in the second band. Rolls that match
				// no band fall back to the first entry.
				var chance = UnityEngine.Random.Range(0, 100);
				var spawnType = _energyAndHeartSpawnChance.ToList().FirstOrDefault(a => a.Min <= chance && a.Max > chance);
				if (spawnType == null)
				{
					spawnType = _energyAndHeartSpawnChance[0];
				}
				
				if (spawnType.Bonus == LampBonusObject.BonusType.bomb)
				{
					SpawnBomb(spawnType.BonusPrefab);
				}
				else
				{
					SpawnBonus(spawnType.BonusPrefab, _energyAndHeartMoveTime);
				}
			}
			// Rescheduled whether or not the game is active, so once started the loop keeps
			// running.
			Invoke("SpawnEnergyAndHeart", UnityEngine.Random.Range(_energyAndHeartSpawnRate.MinDelay, _energyAndHeartSpawnRate.MaxDelay));
		}

        private void SpawnKey()
        {
            if(_isGameActive)
            {
                SpawnBonus(_keyPrefab, _keyMoveTime);
            }
            Invoke("SpawnKey", GetKeySpawnTime());
        }

        /// <summary>
        /// Returns the SpawnTick of the first table entry whose bounds contain GlobalValues.Key; if
        /// no entry matches, the last entry's tick is used.
        /// </summary>
        private float GetKeySpawnTime()
        {
            KeyPresetBuilder.SpawnTickTable table = new KeyPresetBuilder.SpawnTickTable();
            foreach (var tableElement in _keySpawnTable)
            {
                table = tableElement;
                if(tableElement.InBounds(GlobalValues.Key))
                {
                    return table.SpawnTick;
                }
            }
            return table.SpawnTick;
        }

        private void SpawnBomb(GameObject bonusPrefab)
        {
            // The bomb is a single scene object that is reinitialised rather than instantiated.
            _bomb.Init();
        }

        private void SpawnBonus(GameObject bonusPrefab, float time)
        {
            // The int Random.Range excludes 2, so each side has even odds. The bonus starts at x
            // ±4.5 and tweens to the opposite x, at a fresh random height, over time seconds.
            SpawnSide side = UnityEngine.Random.Range(0, 2) == 0 ? SpawnSide.left : SpawnSide.right;

            GameObject bonusGO = GameObject.Instantiate(bonusPrefab);
            bonusGO.transform.position = new Vector3(side == SpawnSide.left ? -4.5f : 4.5f, UnityEngine.Random.Range(-2f, 4f), 0f);
            LeanTween.move(bonusGO,
                           new Vector3(side == SpawnSide.left ? 4.5f : -4.5f, UnityEngine.Random.Range(-2f, 4f), 0f),
                           time).setOnComplete(() => {
                Destroy(bonusGO);
            });
        }

        private void SpawnTesla()
        {
            if(_isGameActive)
            {
                _tesla.Show();
            }
			// Rescheduled even while inactive, so the tesla comes back once the state turns on.
			Invoke ("SpawnTesla", UnityEngine.Random.Range(10.0f, 30.0f));
        }

        [Serializable]
        struct SpawnRate
        {
            public float MinDelay;
            public float MaxDelay;
        }

        enum SpawnSide
        {
            left,
            right
        }
    }
}
