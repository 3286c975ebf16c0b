// Stand-in for the Heyzap ads SDK: a fetched ad becomes available a frame later; a shown ad reports its states with its tag.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		public delegate void NetworkCallbackListener(string network, string callback);

		internal static NetworkCallbackListener networkListener;
		static readonly List<(int frame, Action action)> later = new List<(int, Action)>();

		static HeyzapAds()
		{
			Host.Ticked += () =>
			{
				// Only what was asked on an earlier frame: a tick handler may run before this one in the same frame.
				var now = later.FindAll(l => l.frame < Host.frameCount);
				later.RemoveAll(l => l.frame < Host.frameCount);
				foreach (var l in now) l.action();
			};
			Host.Resetting += later.Clear;
		}

		// Runs on the next frame.
		internal static void Later(Action a)
		{
			later.Add((Host.frameCount, a));
		}

		public static void Start(string publisherId, int options)
		{
			Host.Note("HeyzapAds.Start " + publisherId);
		}

		public static void SetNetworkCallbackListener(NetworkCallbackListener listener)
		{
			networkListener = listener;
		}

		public static void ShowMediationTestSuite()
		{
			Host.Note("HeyzapAds.ShowMediationTestSuite");
		}
	}

	// One kind of ad; each kind keeps its own listener and fetched ad.
	public class HZAd<T> where T : HZAd<T>
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		static AdDisplayListener listener;
		static bool available;

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static void Fetch()
		{
			HeyzapAds.Later(() =>
			{
				available = true;
				Report("available", "default");
			});
		}

		public static bool IsAvailable()
		{
			return available;
		}

		// Shows the fetched ad now; the states after "show" come on the next frame.
		protected static void Play(string tag, params string[] states)
		{
			if (!available)
			{
				Report("failed", tag);
				return;
			}
			available = false;
			Report("show", tag);
			if (HeyzapAds.networkListener != null) HeyzapAds.networkListener("heyzap", "show");
			HeyzapAds.Later(() =>
			{
				foreach (string state in states) Report(state, tag);
			});
		}

		static void Report(string state, string tag)
		{
			if (listener != null) listener(state, tag);
		}
	}

	public class HZVideoAd : HZAd<HZVideoAd>
	{
		public static void Show()
		{
			Play("default", "hide");
		}
	}

	public class HZIncentivizedAd : HZAd<HZIncentivizedAd>
	{
		public static void ShowWithOptions(HZIncentivizedShowOptions options)
		{
			Play(options.Tag, "incentivized_result_complete", "hide");
		}
	}

	public class HZBannerAd : HZAd<HZBannerAd>
	{
	}

	public class HZIncentivizedShowOptions
	{
		public string Tag = "default";
	}
}
