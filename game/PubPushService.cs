/*
 * When the object starts, it begins the push and rich-media SDK sessions with the app id and push
 * key.
 */
using Assets.Scripts.Com;
using UnityEngine;

public class PubPushService : SingletonMonoBehaviour<PubPushService> {

    private const string IsFirstStartPrefs = "PubPushService";

    /// <summary>
    /// True only on the very first read. That call stores 1 in PlayerPrefs, so later reads return
    /// false, even after a restart.
    /// </summary>
    private bool IsFirstStart
    {
        get
        {
            var result = PlayerPrefs.GetInt(IsFirstStartPrefs, 0) == 0;
            if (result)
            {
                PlayerPrefs.SetInt(IsFirstStartPrefs, 1);
            }
            return result;
        }
    }

    void Start ()
    {
        CytaVanSdkBinding.Instance.CytaVanSdkConfigure(ServiceId.AppId, ServiceId.PushKey);
        CytaVanSdkBinding.Instance.AMRichMediaStartSession(ServiceId.AppId, ServiceId.PushKey);
        CytaVanSdkBinding.Instance.AMPushServiceStartSession(ServiceId.AppId, ServiceId.PushKey, "YOUR_PUSH_SENDER_ID");
    }
}
