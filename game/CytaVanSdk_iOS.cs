/*
 * Implements ICytaVanSdk for iOS by forwarding each call to a native function bound with
 * DllImport("__Internal"), which resolves symbols linked into the app binary itself rather than a
 * separate library. Every wrapper first checks that the runtime platform is IPhonePlayer, so
 * elsewhere calls do nothing and queries return fixed fallbacks. Arguments that only Android uses,
 * such as the sender id and the screen name, are accepted to fit the shared interface but never
 * passed on. The class holds no fields; any session state lives on the native side.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// CytaVanSdk_iOS
/// IOS implementation of ICytaVanSdk
/// </summary>
public class CytaVanSdk_iOS : ICytaVanSdk
{
    #region External Methods

    /// <summary>
    /// Native entry points must match these names and parameter lists, since binding is by symbol
    /// name and each argument is converted by its declared C# type.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void _CytaVanSDK_configure(int appId, string key);

    [DllImport("__Internal")]
    private static extern string _CytaVanSDK_currentSystemLanguage();

    [DllImport("__Internal")]
    private static extern string _CytaVanSDKVersion();

    // AMReachability
    [DllImport("__Internal")]
    private static extern bool _CytaVanSDK_isOnline();

    /// <summary>
    /// Paired with the stop call below; nothing here records whether notifications are already
    /// running, so repeated starts or stops go straight to native code.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void _CytaVanSDK_startNetworkStateNotification();

    [DllImport("__Internal")]
    private static extern void _CytaVanSDK_stopNetworkStateNotification();

    //AMLogger
    [DllImport("__Internal")]
    private static extern void _AMLogger_enableSDKLogging();

    [DllImport("__Internal")]
    private static extern void _AMLogger_disableSDKLogging();

    [DllImport("__Internal")]
    private static extern bool _AMLogger_isSDKLoggingEnabled();

    [DllImport("__Internal")]
    private static extern void _AMLogger_presentLogViewController();
    
    //AMCrash

    [DllImport("__Internal")]
    private static extern void _CytaVanSDK_crash();
    
    //AMStoreKitValidator

    [DllImport("__Internal")]
    private static extern bool _AMStoreKitValidator_validate(
        string productId, string transactionId, string base64encodedReceipt);

    // Application Notification

    [DllImport("__Internal")]
    private static extern void _CytaVanSDK_enableApplicationNotification();

    // Application Notification

    [DllImport("__Internal")]
    private static extern void _CytaVanSDK_disableApplicationNotification();
    
    // PushService

    [DllImport("__Internal")]
    private static extern void _AMPushService_startSession(int appId, string key);

    /// <summary>
    /// Default-session variant with no app id or key, unlike the overload below, so only mode and
    /// language reach native code.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void _AMPushService_startDefaultSessionWithOptions(
        bool manualMode, bool testMode, string language);

    [DllImport("__Internal")]
    private static extern void _AMPushService_startSessionWithOptions(
        int appId, string key, bool manualMode, bool testMode, string language);

    [DllImport("__Internal")]
    private static extern void _AMPushService_updateToken();
    
    [DllImport("__Internal")]
    private static extern void _AMPushService_updateCurrentLanguage(string language);

    // Richmedia
	
	[DllImport ("__Internal")] 
	private static extern void _AMRichmedia_startSession(int appId, string key);

	/// <summary>
	/// The orientation string goes through unchanged, whereas the Android wrapper maps "landscape",
	/// "portrait" or empty to SDK constants before starting.
	/// </summary>
	[DllImport ("__Internal")] 
	private static extern void _AMRichmedia_startDefaultSessionWithOptions(
        bool manualMode, bool testMode, string language, string orienation);

	[DllImport ("__Internal")] 
	private static extern void _AMRichmedia_updateCurrentLanguage(string language);

	/// <summary>
	/// Takes no arguments, so the screen name given to AMRichMediaShow has nowhere to go on iOS.
	/// </summary>
	[DllImport ("__Internal")] 
	private static extern void _AMRichmedia_show();

    [DllImport("__Internal")]
    private static extern bool _AMRichmedia_isShowing();

    #endregion

    #region General API region

    // General API region
	
	public void CytaVanSdkConfigure(int appId, string key)
	{
        // The platform check turns the call into a no-op in the editor, where the __Internal
        // symbols are not available.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _CytaVanSDK_configure(appId, key);
	}

	public string CytaVanSDKCurrentSystemLanguage()
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            return _CytaVanSDK_currentSystemLanguage();

		// Off-device fallback is the bare code "en"; on a device the Android wrapper returns a
		// language-country pair instead.
		return "en";
	}
	
	public string CytaVanSDKVersion()
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            return _CytaVanSDKVersion();

		// Returns the four-character text "null", not a null reference, so a null check by the
		// caller will not treat it as missing.
		return "null";
	}
	
    #endregion

    #region AMReachability Region

    public bool  AMIsOnline()
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            return _CytaVanSDK_isOnline();

		// Off-device this reports offline, while the Android wrapper reports online when not on
		// Android; callers that gate network work on it will skip that work here.
		return false;
	}

  	public void AMStartNetworkStateNotification()
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _CytaVanSDK_startNetworkStateNotification();
	}

  	public void AMStopNetworkStateNotification()
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _CytaVanSDK_stopNetworkStateNotification();
	}
	#endregion

    #region AMLogger Region
	
    // AMLogger Region
	
    public void AMLoggerEnableSDKLogging()
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _AMLogger_enableSDKLogging();
	}

	public void AMLoggerDisableSDKLogging()
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _AMLogger_disableSDKLogging();
	}

	public bool AMLoggerIsSDKLoggingEnabled()
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            return _AMLogger_isSDKLoggingEnabled();

        // Unlike the Android wrapper, no flag is cached; the state is read back from native code
        // on each call, and off-device it is false.
        return false;
	}
	
	public void AMLoggerPresentLogViewController()
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _AMLogger_presentLogViewController();
	}
    #endregion

    #region AMCrash Region
	// AMCrash Region
	
	public void AMCrashApp()
	{
        // Off-device this does nothing, so the crash path can only be exercised in an iOS build.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _CytaVanSDK_crash();
	}
    #endregion

    #region AMStoreKitValidator Region

    public bool  AMStoreKitValidatorValidate(
        string productId, string transactionId, string base64encodedReceipt)
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            return _AMStoreKitValidator_validate(productId, transactionId, base64encodedReceipt);

        // Off-device every receipt fails validation, the opposite of the Android wrapper, which
        // returns true for every receipt.
        return false;
	}
    #endregion
    
    #region Application Notification Region
	
    /// <summary>
    /// Enable and disable each forward a single native call and keep no local flag, so the current
    /// setting cannot be read back from C#.
    /// </summary>
    public void AMEnableApplicationNotification() {
        if (Application.platform == RuntimePlatform.IPhonePlayer){
            _CytaVanSDK_enableApplicationNotification();
        }
    }
    
    public void AMDisableApplicationNotification() {
        if (Application.platform == RuntimePlatform.IPhonePlayer){
            _CytaVanSDK_disableApplicationNotification();
        }
    }
    #endregion
    
    #region PushServiceApi Region
	// PushService Region
	
	public void AMPushServiceStartSession(int appId, string key, string androidSenderId="")
    {
        // The native session start takes only app id and key; androidSenderId is ignored.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _AMPushService_startSession(appId, key);
	}

	public void AMPushServiceStartSessionWithOptions(
        bool manualMode, bool testMode, string language, string androidSenderId="")
    {
        // Mode and language go to the default-session native call; the sender id is dropped.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _AMPushService_startDefaultSessionWithOptions(manualMode, testMode, language);
	}

	public void AMPushServiceStartSessionWithOptions(
        int appId, string key, bool manualMode, bool testMode, string language, string androidSenderId="")
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _AMPushService_startSessionWithOptions(appId, key, manualMode, testMode, language);
	}
	
	public void AMPushServiceUpdateToken()
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _AMPushService_updateToken();
	}

	public void AMPushServiceUpdateCurrentLanguage(string language)
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _AMPushService_updateCurrentLanguage(language);
	}

    /// <summary>
    /// Empty on iOS; the Android wrapper uses this step to read the launch intent and report a push
    /// that opened the app, but nothing equivalent happens in this class.
    /// </summary>
    public void AMPushUpdate()
    {}
    #endregion
    
    #region RichMediaAPi Region
	// Richmedia Region
	
	public void AMRichMediaStartSession(int appId, string key)
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _AMRichmedia_startSession(appId, key);
	}

	public void AMRichMediaStartSessionWithOptions(
        bool manualMode, bool testMode, string language, string orienation)
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _AMRichmedia_startDefaultSessionWithOptions(manualMode, testMode, language, orienation);
	}

	public void AMRichmediaUpdateCurrentLanguage(string language)
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _AMRichmedia_updateCurrentLanguage(language);
	}

	public void AMRichMediaShow(string screenName)
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _AMRichmedia_show();
    }

    public bool AMRichMediaIsShowing()
    {
        // No showing state is cached here; each query goes to native code, and off-device the
        // answer is false.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            return _AMRichmedia_isShowing();

        return false;
    }

    #endregion
}
