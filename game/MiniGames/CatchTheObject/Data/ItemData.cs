/*
 * Immutable item record naming a sprite and its atlas. Only the private fields carry JsonProperty
 * and the getters are JsonIgnore, so each value is serialized once.
 */
using Newtonsoft.Json;


namespace MiniGames.CatchTheObject.Data
{
	[System.Serializable]
	public sealed class ItemData
	{
		[JsonProperty]
		private int _id;
		[JsonProperty]
		private string _spriteName;
		[JsonProperty]
		private string _atlasName;

		public ItemData(int id, string spriteName, string atlasName)
		{
			_id = id;
			_spriteName = spriteName;
			_atlasName = atlasName;
		}

		[JsonIgnore]
		public int ID => _id;
		[JsonIgnore]
		public string SpriteName => _spriteName;
		[JsonIgnore]
		public string AtlasName => _atlasName;
	}
}
