using System.Linq;
using UnityEngine;
using Xunit;
using static ServiceScene;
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

	[Fact]
	public void BindingCallsReachTheAndroidImplementation()
	{
		var sdk = CytaVanSdkBinding.Instance;

		// Off the device the Android side answers from its defaults and leaves the Java bridge alone.
		Assert.True(sdk.AMIsOnline());
		Assert.True(sdk.AMStoreKitValidatorValidate("keys_50", "1", "receipt"));
		Assert.Equal("null", sdk.CytaVanSDKVersion());
		sdk.AMRichMediaShow();
		Assert.False(sdk.AMRichMediaIsShowing());
		sdk.AMPushServiceUpdateCurrentLanguage("ru");
		Assert.Empty(Logs);
	}
}
