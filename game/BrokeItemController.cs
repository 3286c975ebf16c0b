/*
 * Breaks one unlocked, unbroken room item on every second mini-game start counted, preferring
 * items in the currently loaded level. StartMiniGame only bumps a static counter and CheckBroke
 * reads it, so StartMiniGame must run before CheckBroke for the count to include the current game.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Rooms;

public class BrokeItemController
{
    private const int MiniGamesPlayCountToBroke = 2;
    private static int _miniGameStartCounter = 0;

    public static void StartMiniGame()
    {
        _miniGameStartCounter++;
    }

    public static void CheckBroke()
    {
        // With a divisor of 2, counters 2 and 4 break an item while 3 does not; the counter > 0
        // check excludes 0, which also satisfies the modulo.
        if (_miniGameStartCounter % MiniGamesPlayCountToBroke == 0 && _miniGameStartCounter > 0)
        {
            var items = RoomRepairedDetailDictionary.Items.Where(a => a.Unlocked && !a.Broken && a.Level == LevelChangerFramework.LevelDictionary.GetIDByName(Application.loadedLevelName)).ToList();

            if (items.Count == 0)
            {
                // If the current level has no candidates, any unlocked, unbroken item in any level
                // may break.
                items = RoomRepairedDetailDictionary.Items.Where(a => a.Unlocked && !a.Broken).ToList();
            }
            if (items.Count > 0)
            {
                var item = GetItemToBroke(items);
                item.Broken = true;
                item.BrokenPriority = 0;
                // The broken item was reset to zero first and is now excluded by !Broken, so each
                // item passed over gains one priority point per break.
                IncBrokePriority();
            }

        }
    }

    private static Rooms.RoomRepairedDetailData GetItemToBroke(System.Collections.Generic.List<Rooms.RoomRepairedDetailData> items)
    {
        // Strict > keeps the earliest item on ties; callers pass only non-empty lists.
        Rooms.RoomRepairedDetailData returnValue = items[0];
        foreach (var item in items)
        {
            if (item.BrokenPriority > returnValue.BrokenPriority)
                returnValue = item;

        }
        return returnValue;
    }

    private static void IncBrokePriority()
    {
        RoomRepairedDetailDictionary.Items.Where(a => a.Unlocked && !a.Broken).ToList().ForEach(a =>{a.BrokenPriority++;});
    }
}
