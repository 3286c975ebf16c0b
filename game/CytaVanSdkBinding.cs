using UnityEngine;
using System;

public class CytaVanSdkBinding {
	
	// Platform implementation
	private ICytaVanSdk cytaVanSdk;
	public const string CYTAVAN_SDK_VERSION = "0.1.1";
	
	// Latest SDK using instance call
	private static CytaVanSdkBinding instance = null;
	
	// Global CytaVanSdkBinding Instance
	public static CytaVanSdkBinding Instance
	{
		get
		{

			if (instance == null)
			{
                instance = new CytaVanSdkBinding();
			}
			return instance;
		}
	}
	
	// Constructor CytaVanSdk
    // Checking platform, create class instance
	private CytaVanSdkBinding ()
	{
		#if (UNITY_IOS)
		cytaVanSdk = new CytaVanSdk_iOS();
		#elif (UNITY_ANDROID)
		cytaVanSdk = new CytaVanSdk_Android();
        #endif    
    }
	///////////////////////////////////////////////
	// General API region
	////////////////////////////////////////////
	
	/// <summary>
	/// Configures the sdk with application identifier and key.
	/// Required API for initializing a application in CytaVan portal.
	/// </summary>
	/// <param name='key'>
	/// Application Key on CytaVan portal
	/// </param>
	public void CytaVanSdkConfigure(int appId, string key)
	{
        Debug.Log("SdkConfigure");
		cytaVanSdk.CytaVanSdkConfigure(appId, key);
	}

	
	/// <summary>
	/// Returns current language of the system
	/// </summary>
	public string CytaVanSDKCurrentSystemLanguage()
	{
		return  cytaVanSdk.CytaVanSDKCurrentSystemLanguage();
	}
	
	/// <summary>
	/// Version of the sdk.
	/// </summary>
	public string CytaVanSDKVersion()
	{
		return cytaVanSdk.CytaVanSDKVersion();
	}

    /////////////////////////////////////////////////
    // AMLogger Region
    //////////////////////////////////////////////
	
	/// <summary>
	/// Helps to print console log.
	/// </summary>
	public void AMLoggerEnableSDKLogging(){
		cytaVanSdk.AMLoggerEnableSDKLogging();
	}
	
	/// <summary>
	/// Helps to close console log.
	/// </summary>
	public void AMLoggerDisableSDKLogging(){
		cytaVanSdk.AMLoggerDisableSDKLogging();
	}
	
	/// <summary>
	/// Determines whether this instance is sdk logging enabled.
	/// </summary>
	public bool AMLoggerIsSDKLoggingEnabled(){
		return cytaVanSdk.AMLoggerIsSDKLoggingEnabled();
	}
	
	/// <summary>
	/// In IOS Shows Log in a ViewController for debugging purpose.
	/// </summary>
	public void AMLoggerPresentLogViewController(){
        cytaVanSdk.AMLoggerPresentLogViewController();
	}

    /////////////////////////////////////////////
    // AMCrash Region
    ////////////////////////////////////////////
	
	/// <summary>
	/// Sends crash report info
	/// </summary>
	public void AMCrashApp(){
        cytaVanSdk.AMCrashApp();
	}

    ////////////////////////////////////////////
    // AMStoreKitValidator Region
    ///////////////////////////////////////////
	
	/// <summary>
	/// CytaVan Inbuilt IN-App-Purchase receipt validator.
	/// </summary>
	/// <returns>
	/// <c>true</c>, if validate in-app-purchase was passed, <c>false</c> otherwise.
	/// </returns>
	/// <param name='productId'>
	/// Product identifier. Example: This can be ProductID of the item from AppStore.
	/// </param>
	/// <param name='transactionId'>
	/// Transaction identifier.
	/// </param>
	/// <param name='base64encodedReceipt'>
	/// Base64encoded receipt. Get this receipt using native units.
	/// </param>
	public bool AMStoreKitValidatorValidate(string productId, string transactionId, string base64encodedReceipt){
        return cytaVanSdk.AMStoreKitValidatorValidate(productId, transactionId, base64encodedReceipt);
	}

    ////////////////////////////////////////////////////
    // AMReachability Region
    ///////////////////////////////////////////////////
	
	/// <summary>
	/// Determines whether there is a internet connection.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is online; otherwise, <c>false</c>.
	/// </returns>
	public bool AMIsOnline(){
		return cytaVanSdk.AMIsOnline();
	}
	
	// Will Trigger didChangeNetworkState: , Use AMSAppDelegate::didChangeNetworkState()
  	private void AMStartNetworkStateNotification()
	{
		cytaVanSdk.AMStartNetworkStateNotification();
	}
	// Will Stop Queuing notification of NetworkStateChange
  	private void AMStopNetworkStateNotification()
	{
		cytaVanSdk.AMStopNetworkStateNotification();
	}
    
    ////////////////////////////////////////////////////
    // Application Notification Region
    ///////////////////////////////////////////////
    
    /// <summary>
    /// Enables the application notification event. This is useful to prevent any
    /// app install position tracking to our api, while user testing in local machine
    /// </summary>
    public void AMEnableApplicationNotification() {
        cytaVanSdk.AMEnableApplicationNotification();
    }
    
    /// <summary>
    /// Disables the application notification event. This is useful to prevent any
    /// app install position tracking to our api, while user testing in local machine
    /// </summary>
    public void AMDisableApplicationNotification() {
        cytaVanSdk.AMDisableApplicationNotification();
    }
    
    ////////////////////////////////////////////////
    // Push Service Region
    ///////////////////////////////////////////////

    /// <summary>
    /// This method is used to start pushService.
    /// Required call for default configured app
    /// </summary>
    /// <param name="appId">App identifier</param>
    /// <param name="key">Key</param>
	public void AMPushServiceStartSession(int appId, string key, string androidSenderId=""){
        Debug.Log("PushService");
        cytaVanSdk.AMPushServiceStartSession(appId, key, androidSenderId);
	}
    /// <summary>
    /// Makes AMPushservice Call with custom options
    /// </summary>
    /// <param name="manualMode">True: to Start Manual mode, False: to start automatic Mode.</param>
    /// <param name="testMode">True: activates test notifications from cytavan, False: disables test notifications.</param>
    /// <param name="language">Language.</param>
    /// <param name='androidSenderId'>
    /// If you want to update your sender id. make sure you pass this parameter. Apple will prompt a delete instance if this is already in place
    /// </param>
	public void AMPushServiceStartSessionWithOptions(bool manualMode, bool testMode, string language, string androidSenderId=""){
        cytaVanSdk.AMPushServiceStartSessionWithOptions(manualMode, testMode, language, androidSenderId);
	}
    /// <summary>
    /// Configures the sdk with with manual/automatic option and with custom application identifier/ Key
    /// </summary>
    /// <param name="appId">Application ID</param>
    /// <param name="key">Key</param>
    /// <param name="manualMode"> True: to Start Manual mode, False: to start automatic Mode</param>
    /// <param name="testMode"> True: activates test notifications from cytavan, False: disables test notifications</param>
    /// <param name="language">Language</param>
    /// <param name="androidSenderId">
    /// If you want to update your sender id. make sure you pass this parameter. Apple will prompt a delete instance if this is already in place
    /// </param>
	public void AMPushServiceStartSessionWithOptions(int appId, string key, bool manualMode, bool testMode, string language, string androidSenderId=""){
        cytaVanSdk.AMPushServiceStartSessionWithOptions(appId, key, manualMode, testMode, language, androidSenderId);
	}
	
	/// <summary>
	/// Updates the APNS device token.
	/// </summary>
	public void AMPushServiceUpdateToken(){
        cytaVanSdk.AMPushServiceUpdateToken();
	}

	/// <summary>
	/// Sets the AMPushService current language.
	/// </summary>
	/// <param name='language'>
	/// Language in En/de format
	/// </param>
	public void AMPushServiceUpdateCurrentLanguage(string language){
        cytaVanSdk.AMPushServiceUpdateCurrentLanguage(language);
	}

    public void AMPushUpdate() {
        cytaVanSdk.AMPushUpdate();
    }

    /////////////////////////////////////////////////////
    // Richmedia Region
    /////////////////////////////////////////////////////
    
    /// <summary>
    /// Configures the sdk with application identifier and key.
    /// Required API for initializing a application in CytaVan portal.
    /// </summary>
    /// <param name='key'>
    /// Application Key on CytaVan portal
    /// </param>
    /// <param name='appId'>
    /// CytaVan Application ID
    /// </param>
    public void AMRichMediaStartSession(int appId, string key){
        Debug.Log("RichMedia");
        cytaVanSdk.AMRichMediaStartSession(appId, key);
    }
    
    /// <summary>
    /// Configures the sdk manually.
    /// </summary>
    /// <param name='manualMode'>
    /// True: to Start Manual mode, False: to start automatic Mode.
    /// </param>
    /// <param name='testMode'>
    /// True: activates test notifications from cytavan, False: disables test notifications.
    /// </param>
    /// <param name='language'>
    /// Language.
    /// </param>
    /// <param name='orienation'>
    /// Orientation: landscape, portrait or empty for all.
    /// </param>
    public void AMRichMediaStartSessionWithOptions(bool manualMode, bool testMode, string language, string orienation){
        cytaVanSdk.AMRichMediaStartSessionWithOptions(manualMode, testMode, language, orienation);
    }
    
    /// <summary>
    /// Updates the current language.
    /// </summary>
    /// <param name='language'>
    /// Language in en/de format.
    /// </param>
    public void AMRichmediaUpdateCurrentLanguage(string language){
        cytaVanSdk.AMRichmediaUpdateCurrentLanguage(language);
    }
    
    /// <summary>
    /// Displays the campaign, only if campaign is active and is cookie is not expired.
    /// Can work only after starting rich media session.
    /// Requires 60 sec for each display
    /// </summary>
    public void AMRichMediaShow(string screenName = ""){
        cytaVanSdk.AMRichMediaShow(screenName);
    }

    /// <summary>
    /// Is richMedia Showing
    /// </summary>
    /// <returns>True/False</returns>
    public bool AMRichMediaIsShowing()
    {
        return cytaVanSdk.AMRichMediaIsShowing();
    }
}
