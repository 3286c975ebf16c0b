/*
 * Holds an empty static Init; calling it does nothing.
 */
using UnityEngine;

public class HeadsetInfoBinder
{
  public static void Init()
  {
  }
}
