// Stand-in for the ad service (UM_AdManager): plain, shows nothing, logs each call.
using UnityEngine;

public static class UM_AdManager
{
    public static void Init() { Debug.Log("UM_AdManager.Init (ad service stand-in: no ads here)"); }
    public static void StartInterstitialAd() { Debug.Log("UM_AdManager.StartInterstitialAd (ad service stand-in: nothing shown)"); }
}
