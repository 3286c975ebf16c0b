using System.Collections.Generic;
using LevelChangerFramework;

/// <summary>
/// Picks the pet's greeting move from the level just left: after a room it invites the child to
/// play, after a mini-game it points to another room.
/// </summary>
public static class SpecialMovesService
{
    private static readonly List<LevelID> MiniGames = new List<LevelID>
    {
        LevelID.FlyMiniGame,
        LevelID.RopeMiniGame,
        LevelID.LampsMiniGame,
        LevelID.RepairMiniGame,
        LevelID.CatchTheObjectsMiniGame
    };

    private static LevelID _leftLevel = LevelID.Logo;

    /// <summary>
    /// Called by LevelManager just before a new level loads.
    /// </summary>
    public static void ChangeParams(LevelID leftLevel)
    {
        _leftLevel = leftLevel;
    }

    public static bool NeedShowPlayAction()
    {
        return !MiniGames.Contains(_leftLevel);
    }

    public static bool NeedShowChangeLevelAction()
    {
        return MiniGames.Contains(_leftLevel);
    }
}
