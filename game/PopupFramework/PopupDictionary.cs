/*
 * Maps each popup type to the Resources path of its prefab, which PopupManager loads and
 * instantiates.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PopupFramework
{
  public class PopupDictionary
  {
    /// <summary>
    /// Paths are relative to a Resources folder, as Resources.Load expects.
    /// </summary>
    private static Dictionary<PopupType, string> _popupMap = new Dictionary<PopupType, string>
    {
      {PopupType.LevelChoose, "Popups/PopupLevelChoose"},
      {PopupType.GameOver, "Popups/GameOver"},
      {PopupType.RepairWindow, "Popups/RepairItems/Repairing"},
      {PopupType.Store, "Popups/Store"},
      {PopupType.Gift, "Popups/RepairItems/Gift"},
      {PopupType.DailyBonus, "Popups/DailyBonus"},
      {PopupType.Cup, "Popups/Cup"},
      {PopupType.Pause, "Popups/Pause"},
      {PopupType.RepairMiniGameEnd, "Popups/RepairMiniGameEnd"},
      {PopupType.Map, "Popups/Map"},
      {PopupType.MiniGameChoose, "Popups/PopupMiniGameChoose"}
    };

    /// <summary>
    /// For example Gift yields "Popups/RepairItems/Gift"; a type missing from the table logs an
    /// error and yields the LevelChoose path, so a popup is still loaded.
    /// </summary>
    public static string GetResourcePath(PopupType requestedType)
    {
      string popupName = string.Empty;
      if (_popupMap.TryGetValue(requestedType, out popupName))
      {
        return popupName;
      }
      else
      {
        popupName = _popupMap[PopupType.LevelChoose];
        Debug.LogError("Failed to find " + requestedType + "! Check the dictionary!");
        return popupName;
      }
    }
  }
}
