// Stand-in for the ads service. There is no ad network here: a video is always loaded, and
// showing a video or an interstitial writes what it shows.
using UnityEngine;

public class AdsController
{
    public static AdsController Instance { get; } = new AdsController();

    public bool IsUnityRewardedVideoReady() => true;
    public void ShowUnityRewardedvideo() => Debug.Log("Ad: rewarded video");
    public void UnityVideo() => Debug.Log("Ad: video");
}

public class AdCallBacks : MonoBehaviour
{
    public void ShowAdMobInterstial() => Debug.Log("Ad: interstitial");
}
