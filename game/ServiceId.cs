/// <summary>
/// The app's ids on the CytaVan portal.
/// </summary>
public static class ServiceId
{
    public const int AppId = 0; // YOUR_CYTAVAN_APP_ID
    public const string PushKey = "YOUR_CYTAVAN_PUSH_KEY";
}
