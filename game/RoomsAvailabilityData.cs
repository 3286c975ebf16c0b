/*
 * Pairs a room level with its unlock price and a PlayerPrefs key that records whether the room is
 * open. The stored value falls back to the constructor's default, and any nonzero value reads as
 * available. The setter is private, so SetRoomAvalibale, which also logs the change, is the only
 * way to write it.
 */
using LevelChangerFramework;
using UnityEngine;

public class RoomsAvailabilityData
{
    public LevelID Level;
    
    private string PrefsName;
    public const int IsNotAvailabilityState = 0;
    public const int IsAvailabilityState = 1;
    private int IsAvailabilityDefault;
    public int Price;

    public RoomsAvailabilityData(LevelID level, string prefsName, int isAvailabilityDefault, int price)
    {
        Level = level;
        PrefsName = prefsName;
        IsAvailabilityDefault = isAvailabilityDefault;
        Price = price;
    }

    public bool IsAvailability
    {
        get { return PlayerPrefs.GetInt(PrefsName, IsAvailabilityDefault) == 0 ? false : true; }
        private set { PlayerPrefs.SetInt(PrefsName, value ? IsAvailabilityState : IsNotAvailabilityState); }
    }

    public void SetRoomAvalibale(bool state)
    {
        Debug.Log("level = " + Level + " / " + state);
        IsAvailability = state;
    }
}
