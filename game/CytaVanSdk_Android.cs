using UnityEngine;

/// <summary>
/// Cytavan android implementation 
/// </summary>
public class CytaVanSdk_Android : ICytaVanSdk
{
    // Current Activity of Unity
	private AndroidJavaObject mCurrentActivity;
    // AMRichMedia.java class
	private AndroidJavaClass mRichmediaClass;
    // PushSercie.java class
	private AndroidJavaClass mPushServiceClass;
    // System.java class
	private AndroidJavaClass mSDKClass;
    
    // PushServiceActivity will represent call to AMPushSercie.java
	private AndroidJavaObject mPushServiceActivity;
    // AMRichMedia.java will represent call to AMRichmedia.java
    private AndroidJavaObject mRichmedia;
    // Intent Object
	private AndroidJavaObject mIntent;
    
    private static RichMediaService richMediaServiceListener = null;
    // Will Listen for pushService Messages
    private static PushService pushServiceListener;
    // To prevent multiple refreshes of Push notifications with manual mode
    private static bool isPushInformationCollected;
    // Sets a flag when SDK logging is enabled.
    private bool isSdkLoggingEnabled;
    
	// Constructor
    public CytaVanSdk_Android()
    {
        if (Application.platform == RuntimePlatform.Android) {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            mSDKClass = new AndroidJavaClass("com.cytavan.sdk.general.CytaVanSdk");
            mRichmediaClass = new AndroidJavaClass("com.cytavan.sdk.richmedia.AMRichMedia");
            mPushServiceClass = new AndroidJavaClass("com.cytavan.sdk.push.PushService");
            mCurrentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            if (mCurrentActivity == null)
            {
				Debug.Log("CytaVanSdk_Android  mCurrentActivity is null");
            }
            mIntent = mCurrentActivity.Call<AndroidJavaObject>("getIntent");
            if (mIntent == null)
            {
                Debug.Log("CytaVanSdk_Android  mIntent is null");
            }
            richMediaServiceListener = (RichMediaService)Object.FindObjectOfType(typeof(RichMediaService));
            pushServiceListener = (PushService)Object.FindObjectOfType(typeof(PushService));
        }
	}
	
    #region General API region
	/// <summary>
	/// Configures cytavan sdk.
	/// </summary>
	/// <param name='key'>
	/// Key.
	/// </param>
	public void CytaVanSdkConfigure(int appId, string key)
	{
        if (Application.platform != RuntimePlatform.Android) return;

        mSDKClass.CallStatic("setContext", new object[] { mCurrentActivity });
        mSDKClass.CallStatic("configure", new object[] { appId.ToString(), key});
	}
    

	/// <summary>
	/// Used to get current system language
	/// </summary>
	public string CytaVanSDKCurrentSystemLanguage()
	{
		string language = "en";
        string country = "us";
        if (Application.platform != RuntimePlatform.Android) return language;
        
		AndroidJavaClass localeJavaClass = new AndroidJavaClass("java/util/Locale");
		AndroidJavaObject device_locale = localeJavaClass.CallStatic<AndroidJavaObject>("getDefault");
		language = device_locale.Call<string>("getLanguage");
		country = device_locale.Call<string>("getCountry");

		return language+"-"+country;
	}
	
	/// <summary>
	/// Used to get SDK Version
	/// </summary>
	public string CytaVanSDKVersion()
	{
        if (Application.platform != RuntimePlatform.Android) return "null";
        
		return mSDKClass.CallStatic<string>("getSdkVersion");
	}

	
    #endregion
    
    #region AMReachability Region

	/// <summary>
	/// Determines whether there is a internet connection.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is online; otherwise, <c>false</c>.
	/// </returns>
	public bool AMIsOnline()
	{
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return false; 
            } 
        }
		return true;
	}
	// Will Trigger didChangeNetworkState: , Use AMSAppDelegate::didChangeNetworkState()
  	public void AMStartNetworkStateNotification()
	{
	}
	// Will Stop Queuing notification of NetworkStateChange
  	public void AMStopNetworkStateNotification()
	{
	}
	#endregion
    
    #region AMLogger Region

	/// <summary>
	/// Helps to print console log.
	/// </summary>
	public void AMLoggerEnableSDKLogging()
	{
        if (Application.platform != RuntimePlatform.Android) return;
        
		mSDKClass.CallStatic("enableSDKLogging");
		isSdkLoggingEnabled = true;
	}

	/// <summary>
	/// Helps to close console log.
	/// </summary>
	public void AMLoggerDisableSDKLogging()
	{
        if (Application.platform != RuntimePlatform.Android) return;
        
		mSDKClass.CallStatic("disableSDKLogging");
		isSdkLoggingEnabled = false;
		
	}

	/// <summary>
	/// Determines whether this instance is sdk logging enabled.
	/// </summary>
	public bool AMLoggerIsSDKLoggingEnabled()
	{
        if (Application.platform != RuntimePlatform.Android) return isSdkLoggingEnabled;

        return isSdkLoggingEnabled;
	}
	
	/// <summary>
	/// Shows Log in a ViewController for debugging purpose.
	/// </summary>
	public void AMLoggerPresentLogViewController()
	{
		// Android doesn't support SDK Log information dialog.
	}
    #endregion

    #region AMCrash Region
	/// <summary>
	/// Sends a crash report
	/// </summary>
	public void AMCrashApp()
	{
	}
    #endregion
    
    #region AMStoreKitValidator Region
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
	public bool AMStoreKitValidatorValidate(string productId, string transactionId, string base64encodedReceipt)
	{
		// return true for Normal working of the game
        return true;
	}
    #endregion
    
    #region Application Notification Region
    /// <summary>
    /// Enables the application notification event. This is useful to prevent any
    /// app install position tracking to our api, while user testing in local machine
    /// </summary>
    public void AMEnableApplicationNotification() {
    }
    
    /// <summary>
    /// Disables the application notification event. This is useful to prevent any
    /// app install position tracking to our api, while user testing in local machine
    /// </summary>
    public void AMDisableApplicationNotification() {
    }

    #endregion
    
    #region PushServiceApi Region
	/// <summary>
	/// Starts the sesssion and configures the sdk.
	/// </summary>
	/// <param name='key'>
	/// Application Key on CytaVan portal
	/// </param>
	/// <param name='appId'>
	/// CytaVan Application ID
	/// </param>
    /// <param name='androidSenderId'>
    /// If you want to update your sender id. make sure you pass this parameter. Apple will prompt a delete instance if this is already in place
    /// </param>
    public void AMPushServiceStartSession(int appId, string key, string androidSenderId)
    {
        if (Application.platform != RuntimePlatform.Android) return;
        
        mPushServiceActivity = mPushServiceClass.CallStatic<AndroidJavaObject>("getInstance");
        mPushServiceActivity.Call("startSession", appId.ToString(), key, androidSenderId);

        if (!isPushInformationCollected)
        {
            isPushInformationCollected = true;
            AMPushUpdate();
            Debug.Log("AMPushUpdate call from initializer");
        }
        else
        {
            Debug.Log("unknown call");
        }
    }	

	/// <summary>
	/// Configures the push service with custom options.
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
    /// <param name='androidSenderId'>
    /// If you want to update your sender id. make sure you pass this parameter. Apple will prompt a delete instance if this is already in place
    /// </param>
    public void AMPushServiceStartSessionWithOptions(bool manualMode, bool testMode, string language, string androidSenderId)
    {
        if (Application.platform != RuntimePlatform.Android) return;
        
        mPushServiceActivity = mPushServiceClass.CallStatic<AndroidJavaObject>("getInstance");
        mPushServiceActivity.Call("startSessionWithSenderId", androidSenderId);
    }	
	
    //Manual mode mandatory fire this method
    public void AMPushServiceStartSessionWithOptions(int appId, string key, bool manualMode, bool testMode, 
        string language, string androidSenderId)
    {
        if (Application.platform != RuntimePlatform.Android) return;
        
        mPushServiceActivity = mPushServiceClass.CallStatic<AndroidJavaObject>("getInstance");
        mPushServiceActivity.Call("startSession", appId.ToString(), key, androidSenderId);
    }	
	
	/// <summary>
	/// Updates the token.
	/// </summary>
	public void AMPushServiceUpdateToken()
	{
	}

	/// <summary>
	/// Sets the AMPushService current language.
	/// </summary>
	/// <param name='language'>
	/// Language in En/de format
	/// </param>
	public void AMPushServiceUpdateCurrentLanguage(string language)
	{
        if (Application.platform != RuntimePlatform.Android) return;
        
		mPushServiceActivity.Call("setCurrentLanguage", language);
	}
    
    /// <summary>
    /// Checks whether the app was opened from a push message and forwards it to the push listener
    /// </summary>
    public void AMPushUpdate()
    {
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (mCurrentActivity == null)
        {
            mCurrentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        }

        if (mIntent == null)
        {
            mIntent = mCurrentActivity.Call<AndroidJavaObject>("getIntent");
        }
        
        if (mCurrentActivity != null && mIntent != null)
        {
            if (mRichmediaClass == null)
            {
                mRichmediaClass = new AndroidJavaClass("com.cytavan.sdk.richmedia.AMRichMedia");
            }

            if (mRichmedia == null)
            {
                mRichmedia = mRichmediaClass.CallStatic<AndroidJavaObject>("getInstance");
            }

            string ApShouldShowKey = mRichmedia.GetStatic<string>("kAMRichMediaPushAction");
            string apMessageKey = mRichmedia.GetStatic<string>("kAMRichMediaPushMessage");
            bool appOpenedWithPush = mIntent.Call<bool>("getBooleanExtra", ApShouldShowKey, false);
            
            if (appOpenedWithPush)
            {
                string message = mIntent.Call<string>("getStringExtra", apMessageKey);
                string ss = "\"waking\":\"{0}\", \"message\":{1}";
                ss = string.Format(ss, appOpenedWithPush.ToString(), Newtonsoft.Json.JsonConvert.ToString(message));
                ss = "{" + ss + "}";
                pushServiceListener.didReceiveRemoteNotification(ss);
            }
        }
        
        isPushInformationCollected = true;
        
    }

    #endregion
    
    #region RichMediaAPi Region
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
    public void AMRichMediaStartSession(int appId, string key)
    {
        if (Application.platform != RuntimePlatform.Android) return;
        
        mRichmedia = mRichmediaClass.CallStatic<AndroidJavaObject>("getInstance");
        mRichmedia.Call("startSession");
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
    public void AMRichMediaStartSessionWithOptions(
        bool manualMode, bool testMode, string language, string orienation)
    {
        if (Application.platform != RuntimePlatform.Android) return;
        
        mRichmedia = mRichmediaClass.CallStatic<AndroidJavaObject>("getInstance");

        string orientationKey = mRichmedia.GetStatic<string>("kAMRichMediaOptionOrientationKey");
        string orientationValue = "All"; //Default

        if (orienation == string.Empty || orienation == null)
            orientationValue = mRichmedia.GetStatic<string>("kAMRichMediaOptionOrientationAll");

        else if (orienation.ToLower() == "landscape")
            orientationValue = mRichmedia.GetStatic<string>("kAMRichMediaOptionOrientationLandscape");

        else if (orienation.ToLower() == "portrait")
            orientationValue = mRichmedia.GetStatic<string>("kAMRichMediaOptionOrientationPortrait");

        Debug.Log("CytaVanSdk_Android Initialize SDK with Options :" + orientationKey + " : " + orientationValue);
        AndroidJavaObject optionMap = new AndroidJavaObject("java.util.HashMap");

        System.IntPtr method_Put = AndroidJNIHelper.GetMethodID(optionMap.GetRawClass(),
            "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
        object[] PutParams = new object[2];
        using (AndroidJavaObject arg1 = new AndroidJavaObject("java.lang.String", orientationKey))
        {
            using (AndroidJavaObject arg2 = new AndroidJavaObject("java.lang.String", orientationValue))
            {
                PutParams[0] = arg1;
                PutParams[1] = arg2;
                AndroidJNI.CallObjectMethod(optionMap.GetRawObject(),
                    method_Put, AndroidJNIHelper.CreateJNIArgArray(PutParams));
            }
        }

        mRichmedia.Call("startSessionWithOptions", optionMap);
    }

	/// <summary>
	/// Updates the current language.
	/// </summary>
	/// <param name='language'>
	/// Language in en/de format.
	/// </param>
	public void AMRichmediaUpdateCurrentLanguage(string language)
	{
	}

	/// <summary>
	/// Displays the campaign, only if campaign is active and is cookie is not expired.
	/// Can work only after starting rich media session.
	/// Requires 60 sec for each display
	/// </summary>
	public void AMRichMediaShow(string ScreenName)
	{
        if (Application.platform != RuntimePlatform.Android) return;

        mCurrentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            if (mRichmedia == null)
            {
                mRichmedia = mRichmediaClass.CallStatic<AndroidJavaObject>("getInstance");
            }
            mRichmedia.Call("show", new RichMediaCallback());
        }));
	}

    /// <summary>
    /// Is richMedia Showing
    /// </summary>
    /// <returns>True/False</returns>
    public bool AMRichMediaIsShowing()
    {
        if (Application.platform != RuntimePlatform.Android) return false;

        return mRichmedia.Call<bool>("isShowing");
    }

    /// <summary>
    /// Rich media completion listener
    /// </summary>
    private class RichMediaCallback : AndroidJavaProxy
    {
        public RichMediaCallback()
            : base("com.cytavan.sdk.richmedia.AMRichMedia$AMRichMediaCompletionListener")
        {

        }
        public void completion(bool shown, bool clicked)
        {
            if (CytaVanSdk_Android.richMediaServiceListener != null)
            {
                CytaVanSdk_Android.richMediaServiceListener.didShow(shown ? string.Empty : "error");
                CytaVanSdk_Android.richMediaServiceListener.didClose(clicked ? "clicked" : string.Empty);
            }
         }

        public void showing()
        {
            if (CytaVanSdk_Android.richMediaServiceListener != null)
            {
                CytaVanSdk_Android.richMediaServiceListener.willShow(string.Empty);
            }
        }
    }
        
    #endregion
}
