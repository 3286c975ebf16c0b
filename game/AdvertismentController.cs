/*
 * Runs full-screen, rewarded and banner ads through the Heyzap SDK from one singleton. On each
 * level load, once the tutorial is done, it checks the connection; on success it registers
 * listeners and starts the SDK. The listeners keep static availability flags, mute audio while an
 * ad shows, refetch after each ad and grant rewards by tag. Callers use ShowFullScreenAd, gated by
 * purchases and a cooldown that Update advances, and ShowRewardAd, which allows one rewarded ad at
 * a time. Results leave through the two static events.
 */
using Assets.Scripts.Com;
using Assets.Scripts.Com.Services.InApp;
using System;
using UnityEngine;
using Heyzap;

public class AdvertismentController : SingletonMonoBehaviour<AdvertismentController>
{
    private const string PublisherId = "YOUR_HEYZAP_PUBLISHER_ID";
    private const string APIKey = "YOUR_HEYZAP_API_KEY";

    public static event Action onFullScreenAdClosed;
    public static event Action onRewardAdContinueGame;
    /// <summary>
    /// Set when a rewarded ad is launched. Cleared by its hide, failed or completion state, or by
    /// any level load. While set, ShowRewardAd refuses.
    /// </summary>
    private static bool _isRewardAdInProgress = false;

    /// <summary>
    /// Seconds CurrentAdTimer must reach before ShowFullScreenAd shows anything.
    /// </summary>
    private const float ShowAdDelay = 120f;
    /// <summary>
    /// The listener gets these tags back and uses them to pick the reward. They must stay constants
    /// because they are switch case labels.
    /// </summary>
    public const string RewardLoadLevelTag = "load_level";
    public const string RewardAdContinueGameTag = "continue_game";
    public const string RewardAdKeysTag = "get_keys";
    public const string RewardAdEnergyTag = "get_energy";
    
    /// <summary>
    /// _isRequestStarted blocks a second connection check while one is pending. _isAdInitialized is
    /// set when the check succeeds and is not cleared in this class, so the SDK is started at most
    /// once.
    /// </summary>
    static bool _isRequestStarted;
    static bool _isAdInitialized;
    private float _currentAdTimer;
    /// <summary>
    /// Set on available and cleared on fetch failure or when an ad hides or fails. Checked together
    /// with the SDK's own IsAvailable.
    /// </summary>
    private static bool _isVideoAdsAvailable;
    private static bool _isIncentivizeAdsAvailable;

    public static float CurrentAdTimer
    {
        get { return Instance._currentAdTimer; }
    
        set { Instance._currentAdTimer = value; }
    }
    
    public static bool IsBannersActive
    {
        get
        {
            InAppDictionary.IsAdActive();
            return false;
        }
    }

    private NativeWindowLabels _addKeysMessage = new NativeWindowLabels("Поздравляем!", "Вы получили 1 ключ!", new string[] {"OK"});
    private NativeWindowLabels _addEnrgyMessage = new NativeWindowLabels("Поздравляем!", "Вы получили 50 энергии!", new string[] { "OK" });

    protected override void OnAwake()
    {
    }

    /// <summary>
    /// Unity calls this after each scene load. A stale reward flag is dropped here. Initialization
    /// is tried only after the tutorial, with no check pending and the SDK not yet started, so a
    /// failed check is retried on the next load.
    /// </summary>
    void OnLevelWasLoaded(int levelId)
    {
        _isRewardAdInProgress = false;
        DebugMessage("TamaTutorialManager.CurrentPhase = " + TamaTutorialManager.CurrentPhase);

        if (TamaTutorialManager.IsTutorialComplete && !_isRequestStarted && !_isAdInitialized)
        {
            _isRequestStarted = true;

            InternetConnection.CheckConnection(InternetSuccesses, InternetFailed,
            InternetConnection.ConnectionLostMessage.none);
        }

        // Banners are requested 0.2 s later; before initialization ShowBanners does nothing.
        Invoke("ShowBanners", .2f);
    }

    private void InternetSuccesses()
    {
        _isRequestStarted = false;
        _isAdInitialized = true;

        InitAll();
    }

    private void InitAll()
    {
        InitHeyzap();
        // 200 is above the 120 s delay, so the first full-screen ad may show right after start.
        CurrentAdTimer = 200f;
    }

    /// <summary>
    /// Clearing only the pending flag lets the next level load try again.
    /// </summary>
    void InternetFailed()
    {
        _isRequestStarted = false;
    }

    private void InitHeyzap()
    {
        // Video ads mute and pause audio on show. On hide or failure they restore audio, report
        // the close to listeners and fetch the next ad.
        HZVideoAd.AdDisplayListener listener = delegate (string adState, string adTag)
        {
            DebugMessage("VIDEO: Ad state = " + adState + "; Ad tag = " + adTag);

            if (adState.Equals("show"))
            {
                StatisticController.LogEvent("PROFIT", "show_ads", "HeyZap", 1L);

                AudioListener.volume = 0f;
                AudioListener.pause = true;
            }

            if (adState.Equals("hide") || adState.Equals("failed"))
            {
                AudioListener.volume = 1f;
                AudioListener.pause = false;

                _isVideoAdsAvailable = false;

                FullScreenAdClosed();

                HZVideoAd.Fetch();
            }

            if (adState.Equals("fetch_failed"))
            {
                _isVideoAdsAvailable = false;
            }

            if (adState.Equals("available"))
            {
                _isVideoAdsAvailable = true;
            }
        };
        HZVideoAd.SetDisplayListener(listener);


        // Rewarded ads get the same audio handling, plus a reward chosen by tag once the user
        // watched to the end.
        HZIncentivizedAd.AdDisplayListener listenerIncentivized = delegate (string adState, string adTag)
        {
            DebugMessage("INCENTIVIZED: Ad state = " + adState + "; Ad tag = " + adTag);

            if (adState.Equals("show"))
            {
                StatisticController.LogEvent("PROFIT", "show_ads", "HeyZap", 1L);

                AudioListener.volume = 0f;
                AudioListener.pause = true;
            }

            if (adState.Equals("hide") || adState.Equals("failed"))
            {
                AudioListener.volume = 1f;
                AudioListener.pause = false;

                _isRewardAdInProgress = false;

                _isIncentivizeAdsAvailable = false;

                // Only the level-load tag counts as a full-screen close; other tags return without
                // the event.
                if (adTag.Equals(RewardLoadLevelTag))
                    FullScreenAdClosed();

                HZIncentivizedAd.Fetch();
            }

            if (adState.Equals("fetch_failed"))
            {
                _isIncentivizeAdsAvailable = false;
            }

            if (adState.Equals("available"))
            {
                _isIncentivizeAdsAvailable = true;
            }

            // Example: tag get_energy adds 50 to GlobalValues.Energy and shows the message; an
            // unknown tag grants nothing.
            if (adState.Equals("incentivized_result_complete"))
            {
                _isRewardAdInProgress = false;

                switch (adTag)
                {
                    case RewardLoadLevelTag:
                        FullScreenAdClosed();
                        break;
                    case RewardAdContinueGameTag:
                        if (onRewardAdContinueGame != null)
                            onRewardAdContinueGame();
                        break;
                    case RewardAdKeysTag:
                        GlobalValues.Key++;
                        _addKeysMessage.Show();
                        break;
                    case RewardAdEnergyTag:
                        GlobalValues.Energy += 50;
                        _addEnrgyMessage.Show();
                        break;
                }
            }
        };
        HZIncentivizedAd.SetDisplayListener(listenerIncentivized);


        HZBannerAd.AdDisplayListener listenerBanner = delegate (string adState, string adTag)
        {
            DebugMessage("BANNER: Ad state = " + adState + "; Ad tag = " + adTag);

            if (adState == "loaded")
            {
                ShowBanners();
            }
            if (adState == "error")
            {
            }
            if (adState == "click")
            {
            }
        };
        HZBannerAd.SetDisplayListener(listenerBanner);

        HeyzapAds.NetworkCallbackListener listenerNetwork = delegate (string network, string callback)
        {
            if (callback.Equals("show"))
            {
                DebugMessage("The network: " + network + " showed an ad");
            }
        };
        HeyzapAds.SetNetworkCallbackListener(listenerNetwork);
        

        // Listeners are registered before Start; then one video ad and one rewarded ad are
        // fetched.
        HeyzapAds.Start(PublisherId, HeyzapAds.FLAG_NO_OPTIONS);
        HZVideoAd.Fetch();
        HZIncentivizedAd.Fetch();
    }

    /// <summary>
    /// Returns true only if an ad was launched. Checks run in order: ads disabled by purchase, the
    /// cooldown, a rewarded ad tagged load_level, then a plain video. Example: with the timer at 95
    /// it refuses; at 130 it shows an ad and resets the timer to 0. When nothing is ready it
    /// fetches both kinds for next time.
    /// </summary>
    public static bool ShowFullScreenAd()
    {
        if (!InAppDictionary.IsAdActive())
        {
            DebugMessage("Break ad - disabled by purchese");
            return false;
        }

        DebugMessage(CurrentAdTimer + " / " + ShowAdDelay);

        if (CurrentAdTimer < ShowAdDelay)
        {
            DebugMessage("Break ad - disabled by timer");
            return false;
        }


        if(ShowRewardAd(RewardLoadLevelTag))
        {
            DebugMessage("Show ad - incentivized");
            CurrentAdTimer = 0f;
            return true;
        }

        if (HZVideoAd.IsAvailable() && _isVideoAdsAvailable)
        {
            DebugMessage("Show ad - video");
            CurrentAdTimer = 0f;
            HZVideoAd.Show();
            return true;
        }

        DebugMessage("Show ad - nothing to show");
        HZVideoAd.Fetch();
        HZIncentivizedAd.Fetch();
        return false;
    }

    /// <summary>
    /// The tag is what the listener later uses to pick the reward. Returns false when a rewarded ad
    /// is already running or none is loaded.
    /// </summary>
    public static bool ShowRewardAd(string tag)
    {
        if (_isRewardAdInProgress)
        {
            DebugMessage("Break incentivized - already showed");
            return false;
        }

        if (RewardAdIsAvailable() && _isIncentivizeAdsAvailable)
        {
            _isRewardAdInProgress = true;

            HZIncentivizedShowOptions incentivizedShowOptions = new HZIncentivizedShowOptions();
            incentivizedShowOptions.Tag = tag;

            HZIncentivizedAd.ShowWithOptions(incentivizedShowOptions);
            return true;
        }

        return false;
    }

    /// <summary>
    /// As a side effect it starts a fetch when nothing is ready, so callers that poll it also
    /// refill the cache.
    /// </summary>
    public static bool RewardAdIsAvailable()
    {
        bool rewardReay = HZIncentivizedAd.IsAvailable();

        if (!rewardReay)
            HZIncentivizedAd.Fetch();

        return rewardReay;
    }

    /// <summary>
    /// Banners show only once the SDK is started and while ads are not disabled by a purchase.
    /// </summary>
    void ShowBanners()
    {
        DebugMessage("isAdInitialized = " + _isAdInitialized + "; InAppDictionary.IsAdActive() = " + InAppDictionary.IsAdActive());

        if (_isAdInitialized && InAppDictionary.IsAdActive())
        {
            ShowHeyzapBanners();
        }
    }
    private void ShowHeyzapBanners()
    {
    }


    public static void HideBanners()
    {
        if (_isAdInitialized)
        {
        }
    }

    public static void FullScreenAdClosed()
    {
        if (onFullScreenAdClosed != null)
            onFullScreenAdClosed();
    }

    /// <summary>
    /// The cooldown grows by frame time and resets to 0 when ShowFullScreenAd launches an ad.
    /// </summary>
    void Update()
    {
        CurrentAdTimer += Time.deltaTime;
    }

    public static void DebugMessage(string message)
    {
    }
}
