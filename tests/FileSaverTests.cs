/*
 * Round-trips a dictionary through FileSaver as plain JSON or base64, then deletes it. It then
 * runs the catch game's data converter and shows that the text file it writes loads into
 * Catch_DataController, with IDs in atlas order.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using MiniGames.CatchTheObject.Controllers;
using MiniGames.CatchTheObject.Data;
using UnityEngine;
using Xunit;

public class FileSaverTests : GameTest
{
	public FileSaverTests()
	{
		// The game reads the data folder's path once per run.
		Reload(typeof(FileSaver));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SavedDataReadsBackAndCanBeDeleted(bool base64)
	{
		var saved = new Dictionary<string, DailyBonus> { { "monday", DailyBonus.keys }, { "sunday", DailyBonus.doubleEnergy } };
		int callbacks = 0;
		// Each successful save or load calls its callback once, giving the count of 2. The failed
		// loads later leave the count unchanged.
		FileSaver.SaveToFile(saved, "bonus.txt", base64, () => callbacks++);

		string text = File.ReadAllText(Path.Combine(Application.persistentDataPath, "bonus.txt"));
		// Only the plain form shows the enum's name in the JSON text.
		Assert.Equal(!base64, text.Contains("\"sunday\": \"doubleEnergy\""));
		Assert.Equal(saved, FileSaver.LoadFromFile<Dictionary<string, DailyBonus>>("/bonus.txt", () => callbacks++));
		Assert.Equal(2, callbacks);

		Assert.True(FileSaver.DeleteFile("bonus.txt"));
		// Deleting returns false once the file is gone. Loading a missing file gives the type's
		// default: null for the dictionary, 0 for int.
		Assert.False(FileSaver.DeleteFile("bonus.txt"));
		Assert.Null(FileSaver.LoadFromFile<Dictionary<string, DailyBonus>>("bonus.txt", () => callbacks++));
		Assert.Equal(0, FileSaver.LoadFromFile<int>("missing.txt"));
		Assert.Equal(2, callbacks);
	}

	[Fact]
	public void ConvertedSpriteListIsWhatTheCatchGameReads()
	{
		var converter = new GameObject("Converter").AddComponent<Catch_dataConverter>();
		Host.SetField(converter, "PATH_TO_RESOURCE", "CatchTheObject/");
		Host.SetField(converter, "_spriteCollections", new List<tk2dSpriteCollectionData> { Atlas("ToolsAtlas", "hammer", "bolt"), Atlas("ToysAtlas", "ball") });
		// The editor runs the converter from its context menu, here twice.
		for (int run = 0; run < 2; run++)
			typeof(Catch_dataConverter).GetMethod("ConvertToTXT", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(converter, null);

		// The controller is added while its object is inactive, so `_textData` is set before it
		// wakes and reads it.
		var go = new GameObject("CatchData");
		go.SetActive(false);
		var data = go.AddComponent<Catch_DataController>();
		Host.SetField(data, "_textData", new TextAsset(File.ReadAllText(Path.Combine(Application.persistentDataPath, "CathTheObject_gameData.txt"))));
		go.SetActive(true);

		List<ItemData> items = Catch_DataController.Instance.GetAllData();
		// IDs run across the atlases in list order: hammer 0 and bolt 1 from ToolsAtlas, then ball
		// 2 from ToysAtlas. Two converter runs left no duplicates.
		Assert.Equal(new[] { 0, 1, 2 }, items.ConvertAll(i => i.ID));
		Assert.Equal(new[] { "hammer", "bolt", "ball" }, items.ConvertAll(i => i.SpriteName));
		// The atlas name carries the PATH_TO_RESOURCE prefix, and an ID past the last one gives
		// null.
		Assert.Equal("CatchTheObject/ToysAtlas", data.GetData(2).AtlasName);
		Assert.Null(data.GetData(3));
	}

	private static tk2dSpriteCollectionData Atlas(string name, params string[] sprites)
	{
		var atlas = new GameObject(name).AddComponent<tk2dSpriteCollectionData>();
		atlas.spriteCollectionName = name;
		atlas.spriteDefinitions = System.Array.ConvertAll(sprites, s => new tk2dSpriteDefinition { name = s });
		return atlas;
	}
}
