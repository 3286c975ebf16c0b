/*
 * Repairable room details, grouped by Device, Ship and Table prefixes, with none as the last
 * value, 16.
 */
namespace Rooms
{
	public enum RoomRepairedDetail
	{
		DeviceLamp1,
		DeviceLamp2,
		DeviceLamp3,
		DeviceLamp4,
		DeviceWires,
		DeviceManometer,
		ShipCannon,
		ShipMap,
		ShipCompass,
		ShipLamp,
		ShipChest,
		TablePlazmaBall,
		TablePendulum,
		TableSocket,
		TableFan,
		TableBabyMonitor,
		none
	}
}
