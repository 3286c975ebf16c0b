// The objects the first scenes and the gate prefab hold. Scenes and prefabs are engine assets that
// are not in this repository; these builders stand in for them on the stand-in engine.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	/// <summary>Registers the Logo scene, the gate prefab and an empty MainScene.</summary>
	public static void RegisterStart()
	{
		Host.RegisterScene("Logo", BuildLogo);
		Host.RegisterScene("MainScene", () => new GameObject("MainScene"));
		Host.RegisterPrefab("Com/GateCamera", BuildGate);
	}

	public static void BuildLogo()
	{
		var logo = new GameObject("Logo");
		var sprite = new GameObject("LogoSprite", typeof(tk2dSprite));
		sprite.transform.SetParent(logo.transform);
		var controller = logo.AddComponent<LogoController>();
		Host.SetField(controller, "_ralvomexLogo", new List<tk2dSprite> { sprite.GetComponent<tk2dSprite>() });
	}

	public static GameObject BuildGate()
	{
		var gate = new GameObject("GateCamera");
		var doors = gate.AddComponent<Doors>();
		Host.SetField(doors, "_leftGate", Child(gate, "LeftGate", -10));
		Host.SetField(doors, "_rightGate", Child(gate, "RightGate", 10));
		Host.SetField(doors, "_leftGateTransformations.OpenPoint", Child(gate, "LeftOpen", -10).transform);
		Host.SetField(doors, "_leftGateTransformations.ClosePoint", Child(gate, "LeftClose", -2.5f).transform);
		Host.SetField(doors, "_rightGateTransformations.OpenPoint", Child(gate, "RightOpen", 10).transform);
		Host.SetField(doors, "_rightGateTransformations.ClosePoint", Child(gate, "RightClose", 2.5f).transform);
		Host.SetField(doors, "_timingParams.OpenTime", 0.5f);
		Host.SetField(doors, "_timingParams.CloseTime", 0.5f);
		return gate;
	}

	private static GameObject Child(GameObject parent, string name, float x)
	{
		var child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		child.transform.localPosition = new Vector3(x, 0, 0);
		return child;
	}
}
