/*
 * Singleton whose OnHeadsetConnected handler calls iPhoneSpeaker.ForceToSpeaker whatever state
 * string it receives; OnAwake does nothing.
 */
using UnityEngine;
using Assets.Scripts.Com;

public class HeadsetInfoController : SingletonMonoBehaviour<HeadsetInfoController>
{
  protected override void OnAwake()
  {
  }

  private void OnHeadsetConnected(string state)
  {
    iPhoneSpeaker.ForceToSpeaker();
  }
}
