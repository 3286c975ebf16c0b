/// <summary>
/// The app's bundle version, as the store shows it.
/// </summary>
public static class GetBundleVersion
{
    public const string BundleVersion = "YOUR_BUNDLE_VERSION";
}
