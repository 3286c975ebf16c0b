/*
 * Runs the repair mini game. Init builds the scene for the static Item by spawning its item and
 * instruments prefabs, then gathers every BrokenPartAction from all broken parts into one list.
 * ActionComplite removes each completed step, and once the list is empty StopGame marks the item
 * repaired, adds its price to energy and leads into the end popup. Instruments call
 * IsDestroyInstrument to learn whether any step still needs them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Com.Game {
	public class RepairMiniGameController : AbstractMiniGameController {

		/// <summary>
		/// Set in Init; broken parts and instruments reach the controller through it.
		/// </summary>
		public static RepairMiniGameController Instance;
		public static Rooms.RoomRepairedDetail Item;
		public static LevelChangerFramework.LevelID LevelToBack;

		[SerializeField] private bool _isForcedItem;
		[SerializeField] private Rooms.RoomRepairedDetail _forcedItem;
		[SerializeField] private ItemsDataStorage _itemsDataStorage;
		[SerializeField] private Transform _itemParent, _instrumentsParent;
		[SerializeField] private RepairMiniGameBGLoader _bgLoader;
		[SerializeField] private GameObject _instrumentsPanel;

		private ItemsPrefabsData _itemData;
		private float _addedEnergy;
		private List<BrokenPartAction> _brokenPartsActions = new List<BrokenPartAction>();
		
		protected override void Init () {
			Instance = this;
			if (_isForcedItem)
				Item = _forcedItem;

			// The forced item must be applied first, because the data lookup and the background
			// loader both read Item.
			_itemData = _itemsDataStorage.GetItemPrefabData(Item);

			_bgLoader.Init();

			_tamaLevel = LevelToBack;

			var go = Instantiate(_itemData.ItemPrefab);
			go.transform.parent = _itemParent;
			
			go = Instantiate(_itemData.InstrumentsPrefab);
			go.transform.parent = _instrumentsParent;
			go.transform.localPosition = Vector3.zero;
			
			// Runs after the prefabs are instantiated so that their broken parts are found. The
			// list shares its step objects with the parts, which lets Remove find them by
			// reference.
			FindObjectsOfType<BaseBrokenPart>().ToList().ForEach(a => _brokenPartsActions.AddRange(a.Actions));

			Invoke("PlayStartSound", 1f);
		}

		void PlayStartSound () {
			SceneSoundManager.SoundPlayRandom("Давай чинить");
		}

		protected override void StartGame () {
			
		}

		protected override void StopGame () {
			SceneSoundManager.SoundPlayRandom("Ура");
			FindObjectOfType<MIniGamesGUIController>().HideGUI();

			var data = Rooms.RoomRepairedDetailDictionary.FindDetailByEnum(Item);
			data.Broken = false;
			// The price is stored so that GetAddedEnergy can report it, then truncated to int when
			// added.
			_addedEnergy = data.RepairPrice;
			GlobalValues.Energy += (int)_addedEnergy;

			LeanTween.moveLocalY(_instrumentsPanel, -2.5f, 0.5f);
			LeanTween.moveLocalY(_itemParent.gameObject, -1f, 0.5f);


			// Timeline after StopGame: popup at 1 s, end sound at 2 s, popup closed at 6 s.
			Invoke("ShowGameEndPopup", 1f);

		}

		void ShowGameEndPopup () {

			PopupManager.ShowPopup(PopupType.RepairMiniGameEnd);
			
			Invoke("PlayEndSound", 1f);
			Invoke("PopupClose", 5f);
		}

		void PlayEndSound () {
			SceneSoundManager.SoundPlayRandom("Тыдыщь");
		}

		void PopupClose () {
			PopupManager.HidePopup();
		}

		public void ActionComplite (BrokenPartAction action) {
			_brokenPartsActions.Remove(action);
			if(_brokenPartsActions.Count==0) {
				// The 2 s delay lets the last part's animation play before the game ends.
				Invoke("StopGame", 2f);
			}
		}

		public bool IsDestroyInstrument (int instumentId) {
			// Returns true when no remaining step needs this id; for example, once the last step
			// for id 3 is done, every instrument with id 3 is removed.
			if(_brokenPartsActions.FirstOrDefault(a => a._instrumentId==instumentId)==null) {
				return true;
			}
			return false;
		}

		public float GetAddedEnergy () {
			return _addedEnergy;
		}

	}

}
