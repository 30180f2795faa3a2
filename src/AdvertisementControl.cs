/*
 * Decides whether ads may show by tracking in-app purchases and app pause/resume, and sets
 * ad-network border values from remote visibility checkers. Awake subscribes Purchasing and
 * PurchasingEnd to the IAPTransaction events and OnDestroy removes them, so isPurchasing is true
 * while a purchase is under way. On resume, OnApplicationPause first consumes a one-shot
 * PlayerPrefs flag; otherwise it clears WaitStart and resets the shared static AdCounter to 20.
 */
using System;
using UnityEngine;

public class AdvertisementControl : MonoBehaviour
{
    [SerializeField]
    private RemoteAdVisibleChecker imobileBoostRemoteAd;
    [SerializeField]
    private RemoteAdVisibleChecker imobileBoostInterstitialRemoteAd;
    [SerializeField]
    private RemoteAdVisibleChecker nendBoostRemoteAd;
    [SerializeField]
    private RemoteAdVisibleChecker nendBoostInterstitialRemoteAd;

    YoumiU3dDemo youmiU3dDemo;

    /// <summary>
    /// Static, so every instance and getCount share one counter, reset to 20 on each resume that
    /// reaches the end of OnApplicationPause.
    /// </summary>
    public static int AdCounter = 20;
    public int getCount{ get{return AdCounter;} set{ AdCounter = value;} }
    bool isPurchasing;
    [HideInInspector]
    public bool forceBlockTextAd = false;
    /// <summary>
    /// Stays true until the first resume that gets past the flag check, so the stage-number branch
    /// is skipped on that first resume.
    /// </summary>
    bool WaitStart = true;

    void Awake()
    {
        Linker.Get<IAPTransaction>().onPurchasing += Purchasing;
        Linker.Get<IAPTransaction>().onPurchasingEnd += PurchasingEnd;
        youmiU3dDemo = Camera.main.GetComponent<YoumiU3dDemo>();
    }

    void OnDestroy()
    {
        Linker.Get<IAPTransaction>().onPurchasing -= Purchasing;
        Linker.Get<IAPTransaction>().onPurchasingEnd -= PurchasingEnd;
    }

    void Purchasing(object sender, IAPTransactionEventArgs e)
    {
        isPurchasing = true;
    }

    void PurchasingEnd(object sender, EventArgs e)
    {
        isPurchasing = false;
    }

    public void ShowBanner()
    {
        HideBanner();

        if(Application.systemLanguage != SystemLanguage.Japanese)
            return;

        int rand = UnityEngine.Random.Range(0, 100);
        // Border values on the 0 to 99 scale of rand; nend boost is checked last, so when both
        // boosts are on, nend wins with 0 and 100.
        int ImobileefBorder = 45;
        int NendefBorder = 90;

		if (imobileBoostRemoteAd.Status)
		{
            ImobileefBorder = 80;
            NendefBorder = 95;
        }
        if(nendBoostRemoteAd.Status)
        {
            ImobileefBorder = 0;
            NendefBorder = 100;
        }
    }

    public void HideBanner()
    {
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // Pause
        }
        else
        {
            // Resume
            if (PlayerPrefs.GetString("AidCanntOn") == "true")
            {
                // A stored "true" suppresses exactly one resume: the flag is cleared and the
                // return leaves WaitStart and AdCounter unchanged.
                PlayerPrefs.SetString("AidCanntOn", "false");
                return;
            }


            if (PlayerPrefs.GetInt("StageNumber") >= 3 && !WaitStart)
            {


                
                // Blocking by a purchase or by forceBlockTextAd also returns before WaitStart and
                // AdCounter are updated.
                if (isPurchasing || forceBlockTextAd)
                {
                    Debug.Log("Block Text Ap " + isPurchasing + " " + forceBlockTextAd);
                    return;
                }

                
            }
            WaitStart = false;
            AdCounter = 20;
        }
    }

    public void ShowInterstitial()
    {
        // exp が 0 確認
        if(Linker.Get<ExpControlCenter>().ExpValue == 0)
        {
            return;
        }


        // Other languages only draw rand; Japanese starts from borders 40 and 80 and applies the
        // interstitial checkers in the same override order as ShowBanner.
        if (Application.systemLanguage != SystemLanguage.Japanese) {
            int rand = UnityEngine.Random.Range(0, 100);
        }
        else{
            int rand = UnityEngine.Random.Range(0, 100);
            
            int ImobileefBorder = 40;
            int NendefBorder = 80;

			if (imobileBoostInterstitialRemoteAd.Status)
			{
                ImobileefBorder = 80;
                NendefBorder = 95;
            }
            if(nendBoostInterstitialRemoteAd.Status)
            {
                ImobileefBorder = 0;
                NendefBorder = 100;
            }
        }
    }
}
