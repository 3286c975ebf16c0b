/*
 * Spawns falling objects from three pools at random spawn points, once per spawn tick. rndData
 * counts the decoy spawns left before a target. While it is above zero, a spawn may be energy or a
 * key; item spawns use non-target data and count it down. At zero, the next spawn is an uncaught
 * target and the counter is rerolled.
 */
using System.Collections.Generic;
using Com;
using MiniGames.CatchTheObject.Data;
using MiniGames.CatchTheObject.Views;
using UnityEngine;


namespace MiniGames.CatchTheObject.Controllers
{
	public class Catch_SpawnController : MonoBehaviour
	{
		public static Catch_SpawnController Instance;

		private const float ENERGY_DROP_PERCENT = 20; //Percent
		private const float KEY_DROP_PERCENT = 2; //Percent

		[SerializeField] private GameObject _catchObjectPrefab;
		[SerializeField] private GameObject _energyPrefab;
		[SerializeField] private GameObject _keyPrefab;
		[SerializeField] private List<Transform> _spawnPoints;

		private GenericPool<Catch_ObjectController> _catchObjectPool;
		private GenericPool<Catch_ObjectController> _energyPool;
		private GenericPool<Catch_ObjectController> _keyPool;
		int rndData;

		private void Awake()
		{
			Instance = this;

			_catchObjectPool = new GenericPool<Catch_ObjectController>(_catchObjectPrefab, 10u);
			_energyPool = new GenericPool<Catch_ObjectController>(_energyPrefab, 3u);
			_keyPool = new GenericPool<Catch_ObjectController>(_keyPrefab, 3u);
			
			// It starts at 1 to 5, so at least one decoy comes before the first target.
			rndData = UnityEngine.Random.Range(1, 6);
		}

		public void SpawnObject()
		{
			var spawnPos = GetRandomSpawnPosition();
			if (rndData== 0)
			{
				var wData = GetObjectData();
				SpawnObject(wData, spawnPos);
			}
			else
			{
				// Range(0, 100) gives 0–99, so energy drops 20% of the time. A key then needs a
				// second 2% roll, about 1.6% of these spawns overall.
				var wEnergyDropPercent = UnityEngine.Random.Range(0, 100);
				if (wEnergyDropPercent < ENERGY_DROP_PERCENT) SpawnObjectNoData(spawnPos, _energyPool);
				else
				{
					var wKeyDropPercent = UnityEngine.Random.Range(0, 100);
					if (wKeyDropPercent < KEY_DROP_PERCENT) SpawnObjectNoData(spawnPos, _keyPool);
					else
					{
						var wData = GetObjectData();
						SpawnObject(wData, spawnPos);
					}
				}
					
					
			}
		}

		public Catch_ObjectController SpawnObject(ItemData data)
		{
			var spawnPos = GetRandomSpawnPosition();
			return SpawnObject(data, spawnPos);
		}

		public Catch_ObjectController SpawnObject(ItemData data, Vector3 spawnPos)
		{
			var obj = _catchObjectPool.GetObjectFromPool();
			// The closure releases back into this pool, and the object keeps it across reuses.
			return obj.SetReleaseAction(() => { _catchObjectPool.ReleaseObject(obj); }).SetData(data).SetPosition(spawnPos)
				.SetMove(true);
		}

		private Catch_ObjectController SpawnObjectNoData(Vector3 spawnPos, GenericPool<Catch_ObjectController> pool)
		{
			var obj = pool.GetObjectFromPool();
			return obj.SetReleaseAction(() => { pool.ReleaseObject(obj); }).SetPosition(spawnPos).SetMove(true);
		}

		private Vector3 GetRandomSpawnPosition()
		{
			return _spawnPoints.PeekRandomItem().position;
		}

		private ItemData GetObjectData()
		{
			if(rndData<=0)
			{
				var wNoCatched = Catch_GameController.Instance.ItemsToCatch.FindAll(a => !a.IsCatched);

				// Rerolled to 0–5, and a 0 makes the very next spawn another target. Example: 3
				// gives three decoy items (energy and key spawns aside) before the next target.
				rndData = UnityEngine.Random.Range(0, 6);

				return wNoCatched.PeekRandomItem().mData;
			}
			else
			{
				var wList = Catch_DataController.Instance.GetAllData();
				foreach(var item in Catch_GameController.Instance.ItemsToCatch)
				{
					wList.Remove(item.mData);
				}
				rndData--;
				return wList.PeekRandomItem();
			}

			
		}
		
	}
}
