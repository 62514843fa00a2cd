using UnityEngine;
using GoogleMobileAds.Api;
using System;
using UnityEngine.SceneManagement;

public class AdManager : MonoBehaviour
{
    private InterstitialAd interstitial;
    private BannerView bannerView;
    private RewardBasedVideoAd rewardBasedVideo;
    public ToastManager toast;


    private void RequestRewardBasedVideo()
    {
#if UNITY_ANDROID
        string adUnitId = "ca-app-pub-0000000000000000/REWARDED_AD_UNIT_PLACEHOLDER";
#elif UNITY_IPHONE
            string adUnitId = "ca-app-pub-3940256099942544/1712485313";
#else
            string adUnitId = "unexpected_platform";
#endif

        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, adUnitId);
    }

    // Use this for initialization
    private void Start()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += addGold;

        if (PlayerPrefs.HasKey("remove"))
        {
            if (PlayerPrefs.GetInt("remove")!=1)
            {
                if (SceneManager.GetActiveScene().name.Equals("Menu"))
                {
                    RequestBanner();
                }
            }
        }
        else
        {
            if (SceneManager.GetActiveScene().name.Equals("Menu"))
            {
                RequestBanner();
            }
        }

        
        RequestRewardBasedVideo();
        RequestInterstitial();
    }

    // The video is one object for the whole app, so a destroyed scene's manager stops listening.
    private void OnDestroy()
    {
        rewardBasedVideo.OnAdRewarded -= addGold;
    }

    public void addGold(object sender, Reward args)
    {
        int value = PlayerPrefs.GetInt("gold");
        PlayerPrefs.SetInt("gold", value + 20);
    }

    public void showAd()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            RequestRewardBasedVideo();
        }
        else
        {
            toast.showMessage("Video not loaded yet!");
        }
    }

    public void showInterstitialAd()
    {
        if (interstitial.IsLoaded())
        {
            if (PlayerPrefs.HasKey("remove"))
            {
                if (PlayerPrefs.GetInt("remove") != 1)
                {
                    interstitial.Show();
                }
            }
            else
            {
                interstitial.Show();
            }
            RequestInterstitial();
        }
        
    }

    public void RequestBanner()
    {
        #if UNITY_ANDROID
            string adUnitId = "ca-app-pub-0000000000000000/BANNER_AD_UNIT_PLACEHOLDER";
        #elif UNITY_IPHONE
            string adUnitId = "ca-app-pub-3940256099942544/2934735716";
        #else
            string adUnitId = "unexpected_platform";
        #endif

        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    private void RequestInterstitial()
    {
        #if UNITY_ANDROID
            string adUnitId = "ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_PLACEHOLDER";
        #elif UNITY_IPHONE
            string adUnitId = "ca-app-pub-3940256099942544/4411468910";
        #else
            string adUnitId = "unexpected_platform";
        #endif

        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }
    public void Hide()
    {
        if(bannerView!=null)
            bannerView.Hide();
    }
}
