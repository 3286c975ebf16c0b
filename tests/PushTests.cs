/*
 * Loads a Logo scene with the push services and checks, with scene log lines skipped, that they
 * log the SDK, rich media and push service steps in order.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.Host;

public class PushTests : GameTest
{
	[Fact]
	public void PushServiceStartsTheSdkSessionsOffDeviceWithoutAFault()
	{
		Load("Logo", () =>
		{
			new GameObject("PubPush").AddComponent<PubPushService>();
			new GameObject("Listeners", typeof(PushService), typeof(RichMediaService));
		});

		Assert.Equal(new[] { "SdkConfigure", "RichMedia", "PushService" }, Logs.Where(l => !l.StartsWith("[scene]")));
	}
}
