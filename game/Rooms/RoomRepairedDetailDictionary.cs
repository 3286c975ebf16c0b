/*
 * Holds the fixed catalogue of repairable details as one static list and lets callers look up an
 * entry by its detail enum. The list is built by a static initializer when the class is first
 * used. It holds fifteen entries grouped by level: five for the main scene, six for the device
 * scene and four for the ship scene. Every entry costs 50 to repair and starts locked, because its
 * default unlocked state is 0. Broken, priority and unlock state live in PlayerPrefs keyed by
 * detail name, so building the list again does not reset them.
 */
using System.Collections.Generic;
using LevelChangerFramework;

namespace Rooms
{
    /// <summary>
    /// Has no instance members. Both the list and the lookup are static, so nothing needs an
    /// instance, and the list exists once for the whole program.
    /// </summary>
    public class RoomRepairedDetailDictionary
    {
        /// <summary>
        /// Each entry's paths follow one pattern: Popups/RepairItems/, then _Repair or _Gift, then
        /// the room folder, then the enum name. The room folder matches the level: _Table for
        /// MainScene, _Device for DeviceScene and _Ship for ShipScene. So TableFan maps to
        /// Popups/RepairItems/_Repair/_Table/TableFan. The GiftPrice arguments rise by 10 and 100
        /// per entry in list order, from (10, 100) for TableBabyMonitor to (150, 1500) for
        /// ShipLamp, so the fifth entry, TableSocket, gets (50, 500). A new detail needs its own
        /// enum value, because the lookup and the stored keys both depend on it.
        /// </summary>
        public static List<RoomRepairedDetailData> Items = new List<RoomRepairedDetailData>()
                                                           {
                                                               new RoomRepairedDetailData(LevelID.MainScene,
                                                                   RoomRepairedDetail.TableBabyMonitor,
                                                                   "Popups/RepairItems/_Repair/_Table/TableBabyMonitor", 
                                                                   "Popups/RepairItems/_Gift/_Table/TableBabyMonitor",
                                                                   new GiftPrice(10, 100),50,0),
                                                                   
                                                               new RoomRepairedDetailData(LevelID.MainScene,
                                                                   RoomRepairedDetail.TablePendulum,
                                                                   "Popups/RepairItems/_Repair/_Table/TablePendulum", 
                                                                   "Popups/RepairItems/_Gift/_Table/TablePendulum",
                                                                   new GiftPrice(20, 200),50,0),

                                                               new RoomRepairedDetailData(LevelID.MainScene,
                                                                    RoomRepairedDetail.TableFan, 
                                                                    "Popups/RepairItems/_Repair/_Table/TableFan",
                                                                    "Popups/RepairItems/_Gift/_Table/TableFan", 
                                                                    new GiftPrice(30, 300), 50, 0),
                                                               new RoomRepairedDetailData(LevelID.MainScene,
                                                                    RoomRepairedDetail.TablePlazmaBall,
                                                                    "Popups/RepairItems/_Repair/_Table/TablePlazmaBall", 
                                                                    "Popups/RepairItems/_Gift/_Table/TablePlazmaBall",
                                                                    new GiftPrice(40, 400), 50, 0),
                                                               new RoomRepairedDetailData(LevelID.MainScene,
                                                                    RoomRepairedDetail.TableSocket,
                                                                    "Popups/RepairItems/_Repair/_Table/TableSocket", 
                                                                    "Popups/RepairItems/_Gift/_Table/TableSocket",
                                                                    new GiftPrice(50, 500), 50, 0),
                                                               new RoomRepairedDetailData(LevelID.DeviceScene,
                                                                    RoomRepairedDetail.DeviceLamp1, 
                                                                    "Popups/RepairItems/_Repair/_Device/DeviceLamp1", 
                                                                    "Popups/RepairItems/_Gift/_Device/DeviceLamp1",
                                                                    new GiftPrice(60, 600), 50, 0),
                                                               new RoomRepairedDetailData(LevelID.DeviceScene,
                                                                    RoomRepairedDetail.DeviceLamp2,
                                                                    "Popups/RepairItems/_Repair/_Device/DeviceLamp2", 
                                                                    "Popups/RepairItems/_Gift/_Device/DeviceLamp2",
                                                                    new GiftPrice(70, 700), 50, 0),
                                                               new RoomRepairedDetailData(LevelID.DeviceScene,
                                                                    RoomRepairedDetail.DeviceLamp3,
                                                                    "Popups/RepairItems/_Repair/_Device/DeviceLamp3",
                                                                    "Popups/RepairItems/_Gift/_Device/DeviceLamp3",
                                                                    new GiftPrice(80, 800), 50, 0),
                                                               new RoomRepairedDetailData(LevelID.DeviceScene,
                                                                    RoomRepairedDetail.DeviceLamp4,
                                                                    "Popups/RepairItems/_Repair/_Device/DeviceLamp4", 
                                                                    "Popups/RepairItems/_Gift/_Device/DeviceLamp4",
                                                                    new GiftPrice(90, 900), 50, 0),
                                                               new RoomRepairedDetailData(LevelID.DeviceScene,
                                                                    RoomRepairedDetail.DeviceWires,
                                                                    "Popups/RepairItems/_Repair/_Device/DeviceWires", 
                                                                    "Popups/RepairItems/_Gift/_Device/DeviceWires",
                                                                    new GiftPrice(100, 1000),50, 0),
                                                               new RoomRepairedDetailData(LevelID.DeviceScene, 
                                                                    RoomRepairedDetail.DeviceManometer, 
                                                                    "Popups/RepairItems/_Repair/_Device/DeviceManometer", 
                                                                    "Popups/RepairItems/_Gift/_Device/DeviceManometer",
                                                                    new GiftPrice(110, 1100), 50, 0),
                                                               new RoomRepairedDetailData(LevelID.ShipScene,
                                                                    RoomRepairedDetail.ShipMap,
                                                                    "Popups/RepairItems/_Repair/_Ship/ShipMap",
                                                                    "Popups/RepairItems/_Gift/_Ship/ShipMap",
                                                                    new GiftPrice(120, 1200), 50, 0),
                                                               new RoomRepairedDetailData(LevelID.ShipScene,
                                                                    RoomRepairedDetail.ShipCannon, 
                                                                    "Popups/RepairItems/_Repair/_Ship/ShipCannon",
                                                                    "Popups/RepairItems/_Gift/_Ship/ShipCannon",
                                                                    new GiftPrice(130, 1300), 50, 0),
                                                               new RoomRepairedDetailData(LevelID.ShipScene,
                                                                    RoomRepairedDetail.ShipCompass, 
                                                                    "Popups/RepairItems/_Repair/_Ship/ShipCompass", 
                                                                    "Popups/RepairItems/_Gift/_Ship/ShipCompass",
                                                                    new GiftPrice(140, 1400)
                                                                    , 50, 0),
                                                               new RoomRepairedDetailData(LevelID.ShipScene, 
                                                                    RoomRepairedDetail.ShipLamp,
                                                                    "Popups/RepairItems/_Repair/_Ship/ShipLamp",
                                                                    "Popups/RepairItems/_Gift/_Ship/ShipLamp",
                                                                    new GiftPrice(150, 1500),50, 0)
                                                           };

        /// <summary>
        /// Searches Items in list order and returns the first entry whose Detail matches. List.Find
        /// returns null for a class element type when nothing matches, so an enum value with no
        /// entry here gives null, and callers have to handle that. Items is public and mutable, so
        /// entries added or removed at runtime change what this lookup can find.
        /// </summary>
        public static RoomRepairedDetailData FindDetailByEnum(RoomRepairedDetail type)
        {
            // If two entries shared a Detail, the later one could never be returned. Both would
            // also read and write the same PlayerPrefs keys, because those keys are built from the
            // enum name.
            return Items.Find(a => a.Detail == type);
        }
    }
}
