using UnityEngine;

/// <summary>
/// Screen ratios (height over width) that layouts compare: the 16:9 screen they were made for,
/// and the current one. An iPad's 3/4 sits about 0.19 above the etalon.
/// </summary>
public static class PopupWindowPlatformController
{
    public static float EtalonScreenRatio
    {
        get { return 9f / 16f; }
    }

    public static float CurrentScreenRatio
    {
        get { return (float)Screen.height / Screen.width; }
    }
}
