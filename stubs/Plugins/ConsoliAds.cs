// Stands in for the ad SDK's scene object: it prints what it would show. No reward is given.
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
    public static ConsoliAds Instance;

    void Awake()
    {
        Instance = this;
    }

    public void LogScreen(string screenName)
    {
        print("Ads: screen " + screenName);
    }

    public void ShowBanner(int sceneIndex)
    {
        print("Ads: banner " + sceneIndex);
    }

    public void HideBanner()
    {
        print("Ads: banner hidden");
    }

    public void ShowInterstitial(int sceneIndex)
    {
        print("Ads: interstitial " + sceneIndex);
    }

    public void ShowRewardedVideo(int sceneIndex)
    {
        print("Ads: rewarded video " + sceneIndex);
    }
}
