/*
 * Drives the game's ads through nend, Chartboost and Unity platform checks. Start wires logging
 * handlers onto the nend banner, caches a Chartboost interstitial and loads a nend interstitial
 * for the running platform. ShowInterstitialAd shows that interstitial and loads the next one
 * right away. ShowVideoAd compares which video networks report a ready ad and picks one by
 * server-supplied weights held in ConstManager.movieSSP. The remaining handlers only write banner
 * load results to the log.
 */
using NendUnityPlugin.AD;
using NendUnityPlugin.Platform;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using NendUnityPlugin.Common;
using ChartboostSDK;
using System.Globalization;

/// <summary>
/// AdManager
/// </summary>
public class AdManager : SingletonMonoBehaviour<AdManager>
{
    /// <summary>
    /// Must be assigned in the inspector before Start runs, because Start and HideBanner
    /// dereference it without a null check.
    /// </summary>
    public NendAdBanner nendAdBanner;

    void Start()
    {
        // The handlers are attached in Start, so a banner that loads before Start has run raises
        // these events without any handler attached.
        nendAdBanner.AdLoaded += OnFinishLoadNendBannerAd;
        nendAdBanner.AdReceived += OnReceiveNendBannerAd;
        nendAdBanner.AdFailedToReceive += OnFailToReceiveNendBannerAd;

        // Caching at the Pause location is what lets the hasInterstitial check in ShowVideoAd
        // report true later; without it that check stays false until Chartboost caches one on its
        // own.
        Chartboost.cacheInterstitial(CBLocation.Pause);

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
        }

        //InterstitialAdロード
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

            // Only iOS and Android players load an interstitial; in the editor or on other
            // platforms nothing is loaded.
            NendAdInterstitial.Instance.Load("YOUR_NEND_IOS_API_KEY", "YOUR_NEND_IOS_SPOT_ID");

        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            NendAdInterstitial.Instance.Load("YOUR_NEND_ANDROID_API_KEY", "YOUR_NEND_ANDROID_SPOT_ID");

        }

    }

    //Interstitialを表示
    public void ShowInterstitialAd()
    {
        // Each ad is shown once, so a new load is started right after showing it, which keeps one
        // ready for the next call.
        NendAdInterstitial.Instance.Show();
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

            NendAdInterstitial.Instance.Load("YOUR_NEND_IOS_API_KEY", "YOUR_NEND_IOS_SPOT_ID");

        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            NendAdInterstitial.Instance.Load("YOUR_NEND_ANDROID_API_KEY", "YOUR_NEND_ANDROID_SPOT_ID");

        }

    }

    /// <summary>動画広告を表示する</summary>
    /// <returns>動画広告を表示したらtrue</returns>
    public bool ShowVideoAd()
    {
        // Only Chartboost readiness is queried here; the other two flags are set locally and feed
        // the same branch tests.
        bool isLoadedChartBoost = Chartboost.hasInterstitial(CBLocation.Pause);
        bool isLoadedUnityAD = false;
        bool isLoadedAdMob = false;//dummyad

        // With all three ready, the pipe-separated weights list picks the network, one weight per
        // position.
        if (isLoadedUnityAD && isLoadedChartBoost && isLoadedAdMob)
        {
            string ssp = ConstManager.movieSSP;
            string[] ssps = ssp.Split('|');
            // Fewer than three entries means the weights list cannot cover every network, so
            // Chartboost is shown directly.
            if (ssps.Length < 3)
            {
                Debug.Log("Video SSP Load Error");
                Chartboost.showInterstitial(CBLocation.Pause);
            }
            else
            {
                int IndexNo = 0;
                float FreqSum = 0f;
                // Weighted pick: with "0.2|0.5|0.3" and rand 0.6, the running sum is 0.2 (no),
                // then 0.7 (0.6 < 0.7), so index 1 is chosen. A zero weight is never chosen, and
                // if rand reaches past the total, IndexNo stays 0.
                float rand = Random.Range(0f, 1f);
                for (int i = 0; i < ssps.Length; i++)
                {
                    // float.Parse throws on a non-numeric entry; the server's dot decimals are read
                    // the same in every locale.
                    float sspFloat = float.Parse(ssps[i], CultureInfo.InvariantCulture);
                    FreqSum += sspFloat;
                    if (sspFloat > 0f && rand < FreqSum)
                    {
                        IndexNo = i;
                        break;
                    }
                }
                Debug.Log("AllLoad : Video SSP// Rand = " + rand + "// Selected Index = " + IndexNo + "// sumFreq = " + FreqSum);
                if (IndexNo == 0)
                {
                }
                else if (IndexNo == 1)
                {
                    Chartboost.showInterstitial(CBLocation.Pause);
                }
                else if (IndexNo == 2)
                {
                    Chartboost.showInterstitial(CBLocation.Pause);
                }
                else
                {
                    Chartboost.showInterstitial(CBLocation.Pause);
                }
            }
            // Returns true once a show call has been made or reached, whatever the chosen index.
            return true;
        }
        else if ((isLoadedAdMob && isLoadedUnityAD && !isLoadedChartBoost) ||
            (!isLoadedAdMob && isLoadedUnityAD && isLoadedChartBoost) ||
            (isLoadedAdMob && isLoadedChartBoost && !isLoadedUnityAD))
        {
            // a and b are the two ready networks; each enum value, cast to int, is used as its
            // position in the weights list.
            TypeOfVideoAd a;
            TypeOfVideoAd b;

            if (isLoadedAdMob && isLoadedUnityAD && !isLoadedChartBoost)
            {
                a = TypeOfVideoAd.AdMob;
                b = TypeOfVideoAd.UnityAd;
            }
            else if (!isLoadedAdMob && isLoadedUnityAD && isLoadedChartBoost)
            {
                a = TypeOfVideoAd.Chartboost;
                b = TypeOfVideoAd.UnityAd;
            }
            else
            {
                a = TypeOfVideoAd.AdMob;
                b = TypeOfVideoAd.Chartboost;
            }

            string ssp = ConstManager.movieSSP;
            string[] ssps = ssp.Split('|');
            if (ssps.Length < 3)
            {
                Debug.Log("Video SSP Load Error");
                Chartboost.showInterstitial(CBLocation.Pause);
            }
            else
            {
                // Only the two ready networks' weights are added up, so the unready one's share is
                // dropped from the draw.
                float sum = float.Parse(ssps[(int)a], CultureInfo.InvariantCulture) + float.Parse(ssps[(int)b], CultureInfo.InvariantCulture);

                // With both weights zero the ratio below would divide by zero, so a fixed choice
                // is used instead.
                if (sum == 0)
                {
                    if (isLoadedAdMob && isLoadedUnityAD && !isLoadedChartBoost)
                    {
                    }
                    else if (!isLoadedAdMob && isLoadedUnityAD && isLoadedChartBoost)
                    {
                        Chartboost.showInterstitial(CBLocation.Pause);
                    }
                    else
                    {
                        Chartboost.showInterstitial(CBLocation.Pause);
                    }
                    return true;
                }

                // Rescales the two weights to sum to 1: weights 0.2 and 0.6 give sum 0.8, sumRev
                // 1.25, and shares 0.25 and 0.75.
                float sumRev = 1 / sum;
                float[] ssps2f = { float.Parse(ssps[(int)a], CultureInfo.InvariantCulture) * sumRev, float.Parse(ssps[(int)b], CultureInfo.InvariantCulture) * sumRev };

                int IndexNo = 0;
                float FreqSum = 0f;
                // With those shares and rand 0.5, the sum after index 0 is 0.25 (no), after index
                // 1 it is 1.0, so b is chosen.
                float rand = Random.Range(0f, 1f);
                for (int i = 0; i < ssps2f.Length; i++)
                {
                    float sspFloat = ssps2f[i];
                    FreqSum += sspFloat;
                    if (sspFloat > 0f && rand < FreqSum)
                    {
                        IndexNo = i;
                        break;
                    }
                }
                Debug.Log("Load 2Ad 1Error : Video SSP// Rand = " + rand + "// Selected Index = " + IndexNo + "// sumFreq = " + FreqSum);

                if (isLoadedAdMob && isLoadedUnityAD && !isLoadedChartBoost)
                {
                    if (IndexNo == 0)
                    {
                    }
                    else if (IndexNo == 1)
                    {
                    }
                    else
                    {
                    }
                }
                else if (!isLoadedAdMob && isLoadedUnityAD && isLoadedChartBoost)
                {
                    if (IndexNo == 0)
                    {
                        Chartboost.showInterstitial(CBLocation.Pause);
                    }
                    else if (IndexNo == 1)
                    {
                        Chartboost.showInterstitial(CBLocation.Pause);
                    }
                    else
                    {
                    }
                }
                else
                {
                    if (IndexNo == 0)
                    {
                    }
                    else if (IndexNo == 1)
                    {
                        Chartboost.showInterstitial(CBLocation.Pause);
                    }
                    else
                    {
                        Chartboost.showInterstitial(CBLocation.Pause);
                    }
                }
            }

        }
        else if (isLoadedChartBoost && !isLoadedAdMob && !isLoadedUnityAD)
        {
            // Only Chartboost is ready, so it is shown without consulting the weights.
            Chartboost.showInterstitial(CBLocation.Pause);
        }
        else if (!isLoadedChartBoost && isLoadedAdMob && !isLoadedUnityAD)
        {
        }
        else if (!isLoadedChartBoost && !isLoadedAdMob && isLoadedUnityAD)
        {
            // Returning false tells the caller no video was shown.
            return false;
        }
        else
        {
            // No ready combination matched, so nothing was shown.
            return false;
        }
        // Branches that do not return earlier report true, including those where a show call was
        // made.
        return true;
    }


    public void HideBanner()
    {
        // Hides the banner component only; nothing here reloads or shows it again.
        nendAdBanner.Hide();
    }

    #region Nend Call Back
    /// <summary>
    /// Logs that the banner finished loading.
    /// </summary>
    public void OnFinishLoadNendBannerAd(object sender, System.EventArgs args)
    {
        UnityEngine.Debug.Log("広告のロードが完了しました。");
    }

    public void OnReceiveNendBannerAd(object sender, System.EventArgs args)
    {
        UnityEngine.Debug.Log("広告の受信に成功しました。");
    }

    /// <summary>
    /// Logs the failure text from args.Message; no retry is attempted here.
    /// </summary>
    public void OnFailToReceiveNendBannerAd(object sender, NendAdErrorEventArgs args)
    {
        UnityEngine.Debug.Log("広告の受信に失敗しました。エラーメッセージ: " + args.Message);
    }
    #endregion

    #region AdMob Call Back
    /// <summary>
    /// Logs AdMob banner load results; nothing in this class attaches it to an event.
    /// </summary>
    private void HandleAdMobBannerLoaded(object sender, System.EventArgs args)
    {
        UnityEngine.Debug.Log("HandleAdMobBannerLoaded: ");
    }

    private void HandleAdMobBannerFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        UnityEngine.Debug.Log("HandleAdMobBannerFailedToLoad: " + args.Message);
    }
    #endregion
}
