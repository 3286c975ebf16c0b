/*
 * Maps level IDs to scene names in both directions through one static table, logging an error and
 * falling back to MainScene when a lookup fails.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LevelChangerFramework
{
  public class LevelDictionary
  {
    private static Dictionary<LevelID, string> _levelMap = new Dictionary<LevelID, string>
    {
      {LevelID.Logo, "Logo"},
      {LevelID.MainScene, "MainScene"},
      {LevelID.ShipScene, "ShipScene"},
      {LevelID.DeviceScene, "DeviceScene"},
      {LevelID.FlyMiniGame, "Fly"},
      {LevelID.RopeMiniGame, "RopeMiniGame"},
      {LevelID.LampsMiniGame, "LampsMiniGame"},
      {LevelID.RepairMiniGame, "RepairMiniGame"},
      {LevelID.CatchTheObjectsMiniGame, "CatchTheObject"},
      {LevelID.VoicePlayback, "VoicePlayback"},
      {LevelID.MainSceneTutor, "MainScene_Tutorial"}
    };

    /// <summary>
    /// An unknown ID still yields a loadable scene, MainScene's, after the error is logged.
    /// </summary>
    public static string GetLevelNameByID(LevelID id)
    {
      string levelName = string.Empty;
      if (_levelMap.TryGetValue(id, out levelName))
      {
        return levelName;
      }

      Debug.LogError("Error in level dictionary! not found level with id " + id.ToString());
      levelName = _levelMap[LevelID.MainScene];
      return levelName;
    }

    /// <summary>
    /// Returns a pair whose scene name contains the given text, not only one that equals it; for
    /// example "Fly" matches FlyMiniGame's "Fly", and an empty string matches every entry.
    /// </summary>
    public static LevelID GetIDByName(string name)
    {
      foreach (KeyValuePair<LevelID, string> pair in _levelMap)
      {
        if (pair.Value.Contains(name))
          return pair.Key;
      }

      Debug.LogError(string.Format("Error in finding id by name {0} in dictionary!", name));
      return LevelID.MainScene;
    }
  }
}
