/// <summary>
/// The CytaVan SDK calls that CytaVanSdkBinding forwards to the platform implementation.
/// </summary>
public interface ICytaVanSdk
{
	/// <summary>
	/// Takes the app id and key, the same pair that the push and rich-media session starts accept.
	/// </summary>
	void CytaVanSdkConfigure(int appId, string key);
	string CytaVanSDKCurrentSystemLanguage();
	string CytaVanSDKVersion();

	bool AMIsOnline();
	void AMStartNetworkStateNotification();
	void AMStopNetworkStateNotification();

	void AMLoggerEnableSDKLogging();
	void AMLoggerDisableSDKLogging();
	bool AMLoggerIsSDKLoggingEnabled();
	void AMLoggerPresentLogViewController();

	void AMCrashApp();

	/// <summary>
	/// Takes the product id, the transaction id and the receipt as base64 text, and gives back a
	/// plain bool.
	/// </summary>
	bool AMStoreKitValidatorValidate(string productId, string transactionId, string base64encodedReceipt);

	void AMEnableApplicationNotification();
	void AMDisableApplicationNotification();

	void AMPushServiceStartSession(int appId, string key, string androidSenderId);
	/// <summary>
	/// This overload leaves out the app id and key that the next one takes. Both overloads end with
	/// the androidSenderId argument.
	/// </summary>
	void AMPushServiceStartSessionWithOptions(bool manualMode, bool testMode, string language, string androidSenderId);
	void AMPushServiceStartSessionWithOptions(int appId, string key, bool manualMode, bool testMode, string language, string androidSenderId);
	void AMPushServiceUpdateToken();
	void AMPushServiceUpdateCurrentLanguage(string language);
	void AMPushUpdate();

	void AMRichMediaStartSession(int appId, string key);
	/// <summary>
	/// Unlike the push options, this call ends with an orienation string instead of a sender id.
	/// </summary>
	void AMRichMediaStartSessionWithOptions(bool manualMode, bool testMode, string language, string orienation);
	void AMRichmediaUpdateCurrentLanguage(string language);
	void AMRichMediaShow(string screenName);
	bool AMRichMediaIsShowing();
}
