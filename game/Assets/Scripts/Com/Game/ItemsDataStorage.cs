/*
 * A ScriptableObject table that maps each repairable item to its item prefab and its instruments
 * prefab.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Game {

	public class ItemsDataStorage : ScriptableObject {

		[SerializeField] private List<ItemsPrefabsData> _itemsData = new List<ItemsPrefabsData>();
		
		public ItemsPrefabsData GetItemPrefabData (Rooms.RoomRepairedDetail item) {
			var data = _itemsData.FirstOrDefault(a => a.Item == item);
			// An unlisted item logs an exception and falls back to the first entry, so the list
			// needs at least one entry.
			if (data == null) {
				data = _itemsData[0];
				Debug.LogException(new Exception("missing "+item.ToString()+" prefabs data"));
			}
			return data;
		}

	}

	[Serializable]
	public class ItemsPrefabsData {
		public Rooms.RoomRepairedDetail Item;
		public GameObject ItemPrefab, InstrumentsPrefab;
	}

}
