/*
 * Loads a JSON list of ItemData from a serialized text asset when the component wakes, exposes
 * itself through the static Instance, and answers random, by-ID and copied-list lookups from that
 * one list.
 */
using System.Collections.Generic;
using Com;
using MiniGames.CatchTheObject.Data;
using Newtonsoft.Json;
using UnityEngine;


namespace MiniGames.CatchTheObject.Controllers
{
    public class Catch_DataController : MonoBehaviour
    {
        [SerializeField] private TextAsset _textData;
        
        private List<ItemData> _data;

        public static Catch_DataController Instance;

        private void Awake()
        {
            Instance = this;
            LoadData();
        }

        private void LoadData()
        {
            _data = JsonConvert.DeserializeObject<List<ItemData>>(_textData.text);
        }

        public ItemData GetRandomData()
        {
            return ListExtensions.PeekRandomItem(_data);
        }

        public ItemData GetData(int id)
        {
            // Find returns the first item whose ID matches, or the default for ItemData when none
            // does.
            return _data.Find(a => a.ID == id);
        }

        public List<ItemData> GetAllData()
        {
            return new List<ItemData>(_data);
        }
    }
}
