/*
 * Tests LightningController. The component is configured while its object is inactive; on
 * activation it pools bolts from the prefab, strikes after its cooldown, builds one bolt from the
 * source to each target, then fades the bolts out and disables them.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Lightning;
using Assets.Scripts.Lightning.data;
using UnityEngine;
using Xunit;

public class LightningTests : GameTest
{
	[Fact]
	public void BoltsAreBuiltFromThePrefabToEachTargetAndFade()
	{
		var go = new GameObject("Lightning");
		// The object stays inactive so that every private field is set through Host.SetField
		// before the component starts.
		go.SetActive(false);
		var lightning = go.AddComponent<LightningController>();
		var from = new GameObject("From").transform;
		// 5, 2 and 10 units away: bolts of 6, 3 and 11 points.
		var targets = new List<Transform> { new GameObject("A").transform, new GameObject("B").transform, new GameObject("C").transform };
		targets[0].position = new Vector3(-3, 4, 0);
		targets[1].position = new Vector3(0, 2, 0);
		targets[2].position = new Vector3(6, 8, 0);
		Host.SetField(lightning, "_lightningBoltPrefab", Host.Prefab(() => new GameObject("Bolt", typeof(LineRenderer))));
		Host.SetField(lightning, "_lightningBoltMaterial", new Material());
		Host.SetField(lightning, "_from", from);
		Host.SetField(lightning, "_strikeTargets", targets);
		// The pool holds four LineRenderers even though there are three targets, so one bolt stays
		// unused during the strike.
		Host.SetField(lightning, "_maxBoltsCount", 4);
		// Min and max are both 3, so the cooldown is exactly 3 seconds: no bolt is on at 2.9
		// seconds, and three are on within the next 0.2.
		Host.SetField(lightning, "_strikeCooldownPair", new MinMaxPairFloat { Min = 3, Max = 3 });
		go.SetActive(true);

		var bolts = Object.FindObjectsOfType<LineRenderer>();
		Assert.Equal(4, bolts.Length);
		Assert.All(bolts, b => Assert.False(b.enabled));
		Host.Run(2.9f);
		Assert.All(bolts, b => Assert.False(b.enabled));
		Assert.True(Host.RunUntil(() => bolts.Count(b => b.enabled) == 3, 0.2f));
		Host.Run(0.05f);
		foreach (var (target, points) in targets.Zip(new[] { 6, 3, 11 }))
		{
			// A bolt is matched to its target by its last point.
			var bolt = bolts.Single(b => b.enabled && b.positions.Last() == target.position);
			Assert.Equal(points, bolt.positions.Length);
			Assert.Equal(from.position, bolt.positions[0]);
			// Evenly spaced along the bolt, and a zigzag across it.
			var axis = target.position - from.position;
			// The second point's projection along the axis is 1/(points-1) of the way; for the
			// 6-point bolt that is 0.2.
			Assert.Equal(1f / (points - 1), Vector3.Dot(bolt.positions[1] - from.position, axis) / axis.sqrMagnitude, 3);
			// At least one point lies off the straight line between the source and the target.
			Assert.Contains(bolt.positions, p => Vector3.Cross(p - from.position, axis).magnitude > 0.01f);
		}
		var line = bolts.First(b => b.enabled);
		// The material's _TintColor red falls over 0.1 seconds as the bolt fades, and every bolt
		// is off within 2.5 seconds.
		float tint = line.material.GetColor("_TintColor").r;
		Host.Run(0.1f);
		Assert.True(line.material.GetColor("_TintColor").r < tint);
		Assert.True(Host.RunUntil(() => bolts.All(b => !b.enabled), 2.5f));
		Assert.DoesNotContain(Host.Logs, l => l.StartsWith("[error]") || l.StartsWith("[exception]"));
	}
}
