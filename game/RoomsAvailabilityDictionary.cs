/*
 * Fixed table of room unlock records. The main scene is open by default and free. The device scene
 * costs 50 and the ship scene 100, and both start closed.
 */
using System.Collections.Generic;
using System.Linq;
using LevelChangerFramework;
using UnityEngine;

public class RoomsAvailabilityDictionary
{
    private static List<RoomsAvailabilityData> _roomsData = new List<RoomsAvailabilityData>()
                                                           {
                                                               new RoomsAvailabilityData(LevelID.MainScene, "TABLE_IS_AVAILABILITY", 1, 0),
                                                               new RoomsAvailabilityData(LevelID.DeviceScene, "DEVICE_IS_AVAILABILITY", 0, 50),
                                                               new RoomsAvailabilityData(LevelID.ShipScene, "SHIP_IS_AVAILABILITY", 0, 100)
                                                           };

    public static RoomsAvailabilityData GetAvailabilityData(LevelID level)
    {
        RoomsAvailabilityData data = _roomsData.FirstOrDefault(a => a.Level == level);
        // An unlisted level falls back to the first record, the main scene, so callers never
        // receive null.
        if (data == null)
            data = _roomsData[0];
        return data;
    }
}
