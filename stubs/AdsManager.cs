// Stand-in for the ad networks (not rebuilt): each call prints which ad would show.
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour {
    public static AdsManager Instance;

    void Awake() {
        Instance = this;
    }

    public void ShowBannerAtTop_left() {
        Console.WriteLine("ad: small banner, top left");
    }

    public void nativeaddLarge() {
        Console.WriteLine("ad: large native");
    }

    public void Nativealargedestroy() {
        Console.WriteLine("ad: large native closed");
    }

    public void ShowUnityAddAndApplovin() {
        Console.WriteLine("ad: full screen");
    }

    public void ShowInterstitial() {
        Console.WriteLine("ad: interstitial");
    }
}
