/*
 * Picks a background prefab from Resources according to the static RepairMiniGameController.Item
 * and instantiates it as a child at local zero.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Game {
	public class RepairMiniGameBGLoader : MonoBehaviour {

		public void Init () {
			var path = string.Empty;
			// Table items use the main background, ship items the ship one and device items the
			// device one; anything else falls to the main background. So ShipMap loads
			// backgroundShip, while an unlisted item loads backgroundMain.
			switch (RepairMiniGameController.Item) {
				case Rooms.RoomRepairedDetail.TablePlazmaBall:
				case Rooms.RoomRepairedDetail.TablePendulum:
				case Rooms.RoomRepairedDetail.TableSocket:
				case Rooms.RoomRepairedDetail.TableFan:
				case Rooms.RoomRepairedDetail.TableBabyMonitor:
					path = "RepairMiniGame/backgroundMain";
					break;
				case Rooms.RoomRepairedDetail.ShipCannon:
				case Rooms.RoomRepairedDetail.ShipMap:
				case Rooms.RoomRepairedDetail.ShipCompass:
				case Rooms.RoomRepairedDetail.ShipLamp:
					path = "RepairMiniGame/backgroundShip";	
					break;
				case Rooms.RoomRepairedDetail.DeviceLamp1:
				case Rooms.RoomRepairedDetail.DeviceLamp2:
				case Rooms.RoomRepairedDetail.DeviceLamp3:
				case Rooms.RoomRepairedDetail.DeviceLamp4:
				case Rooms.RoomRepairedDetail.DeviceWires:
				case Rooms.RoomRepairedDetail.DeviceManometer:
					path = "RepairMiniGame/backgroundDevice";
					break;
				default :
					path = "RepairMiniGame/backgroundMain";
					break;
			}
			// The path is relative to a Resources folder, and the result is cast to GameObject, so
			// a prefab must exist at that path.
			var go = Instantiate(Resources.Load(path)) as GameObject;
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
		}

	}

}
