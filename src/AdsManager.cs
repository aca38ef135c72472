/*
 * Keeps one persistent object that shows a Google Mobile Ads interstitial every few in-game scene
 * entries and a Unity Ads rewarded video on request. Awake turns ads off when stored data shows
 * infinite hints, infinite magnets or any stored NoAds value, and otherwise starts loading the
 * first interstitial. Closing an interstitial, or failing to load one, destroys it and requests a
 * new one. m_isPlaying_Video is set when an ad is shown and cleared by the close, fail or result
 * callbacks, and other scripts read it to ignore the back key and pause. The display counters live
 * in DataManager, so they carry over between launches.
 */
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour
{ 
    /// <summary>
    /// Current interstitial, replaced on each RequestInterstitial call; it stays null when ads are
    /// off from the start.
    /// </summary>
    private GoogleMobileAds.Api.InterstitialAd interstitial;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; GetInstance searches the scene when it is null.
    /// </summary>
    private static AdsManager instance;
    private DataManager m_DataManager;
    private COMMON.Common m_Common;

    /// <summary>
    /// True from a Show call until the matching callback; AndroidButton_Manager checks it before
    /// handling the back key and app pause.
    /// </summary>
    public bool m_isPlaying_Video;              // 광고 재생

    void Awake()
    {
        // Survives scene loads so the loaded ad and its event handlers stay alive across scenes.
        DontDestroyOnLoad(gameObject);

        instance = this;

        m_DataManager = DataManager.Shard;
        m_Common = COMMON.Common.Shared;

        // 광고 사용 제거
        if (!m_Common.m_isNoAds)
        {
            // 로컬 데이터에서 힌트
            string HintCount = m_DataManager.Load_Data("HintCount");
            // Load_Data returns null when nothing is stored, so the null test guards the string
            // compare.
            if (HintCount != null)
            {
                if (HintCount.Equals("infinite"))
                    m_Common.m_isNoAds = true;
            }
        }

        // Each check runs only if no earlier one has already turned ads off.
        if (!m_Common.m_isNoAds)
        {
            // 로컬 데이터에서 자석
            string MagneticCount = m_DataManager.Load_Data("MagneticCount");
            if (MagneticCount != null)
            {
                if (MagneticCount.Equals("infinite"))
                    m_Common.m_isNoAds = true;
            }
        }

        if (!m_Common.m_isNoAds)
        {
            // 로컬 데이터에서 광고제거
            string NoAds = m_DataManager.Load_Data("NoAds");
            // Any stored value counts, whatever its text.
            if (NoAds != null)
            {
                m_Common.m_isNoAds = true;
            }
        }

        // Returns at once when one of the checks above set m_isNoAds.
        RequestInterstitial();
    }

    /// <summary>
    /// Returns the instance set in Awake, or searches the scene when there is none; after logging
    /// the error it can still return null.
    /// </summary>
    public static AdsManager GetInstance()
    {
        // ※ 다른 스트립트에서 접근 시 제일 먼저 실행되야 한다.
        // 싱글턴이므로 인스턴스 존재 확인 후 없으면 오브젝트 검색
        if (!instance)
        {
            //객체를 다시 검색
            instance = GameObject.FindObjectOfType<AdsManager>();

            // 한 번 더 확인하고 없을 경우
            if (!instance) Debug.LogError("Singleton Error");
        }

        return instance;
    }

    /// <summary>
    /// Clearing the static field makes the next GetInstance search the scene again.
    /// </summary>
    void OnDestroy()
    {
        interstitial = null;
        m_DataManager = null;
        m_Common = null;
        instance = null;
    }

    /// <summary>
    /// Builds a new ad object on each call and attaches both handlers to that object only.
    /// </summary>
    void RequestInterstitial()
    {
        if (m_Common.m_isNoAds)
            return;

        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

        // Initialize an InterstitialAd.
        this.interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);
        // Create an empty ad request.
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder()
                .Build();
        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);

        // Both handlers call back into this method, so a replacement starts loading after every
        // close or load failure.
        interstitial.OnAdClosed += Set_OnAdClosed;
        interstitial.OnAdFailedToLoad += Set_OnAdFailedToLoad;

    }

    /// <summary>
    /// Destroys the closed ad, starts loading the next one and re-enables back-key handling.
    /// </summary>
    public void Set_OnAdClosed(object sender, System.EventArgs e)
    {
        this.interstitial.Destroy();
        RequestInterstitial();
        m_isPlaying_Video = false;
    }

    /// <summary>
    /// Takes the same path as a close; the playing flag is cleared even though no ad was shown.
    /// </summary>
    public void Set_OnAdFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs e)
    {
        this.interstitial.Destroy();
        RequestInterstitial();
        m_isPlaying_Video = false;
    }

    /// <summary>
    /// Meant for each In_Game scene entry. Example: stored max 5 and count 4; the count becomes 5
    /// and is saved, 5 &gt;= 5, so a loaded ad is shown, a new max is drawn and the count resets to
    /// 0.
    /// </summary>
    public void Start_InGame()
    {
        // 광고 사용 제거
        if (m_Common.m_isNoAds)
            return;

        // 광고 표시 빈도 (5~6)
        string Interstitial_Max = m_DataManager.Load_Data("Interstitial_Max");
        int rndMax = 0;
        if (Interstitial_Max == null)
        {
            // Random.Range with ints excludes the upper bound, so the threshold is 5 or 6; it is
            // saved so it persists across entries.
            rndMax = UnityEngine.Random.Range(5, 7);
            m_DataManager.Save_Data("Interstitial_Max", rndMax.ToString());
        }
        else
        {
            // int.Parse throws if the stored text is not a number.
            rndMax = int.Parse(Interstitial_Max);
        }

        // In_Game 씬 로드마다 체크
        string count = m_DataManager.Load_Data("Interstitial_Count");
        int Interstitial_Count = 0;
        if (count != null)
        {
            Interstitial_Count = int.Parse(count);
        }
        // The count is saved before the threshold test, so every entry counts even when no ad is
        // shown.
        Interstitial_Count++;
        m_DataManager.Save_Data("Interstitial_Count", Interstitial_Count.ToString());

        if (Interstitial_Count >= rndMax)
        {
            // 광고 보여주기
            if (this.interstitial.IsLoaded())
            {
                this.interstitial.Show();
                
                // Draws the threshold for the next cycle.
                rndMax = UnityEngine.Random.Range(5, 7);
                m_DataManager.Save_Data("Interstitial_Max", rndMax.ToString());

                m_DataManager.Save_Data("Interstitial_Count", "0");

                m_isPlaying_Video = true;
            }
        }
    }

    /// <summary>
    /// Shows a rewarded video only when Unity Ads is ready, otherwise does nothing; the reward is
    /// handled in HandleAdResult.
    /// </summary>
    public void Show_UnityAd()
    {
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            var options = new UnityEngine.Advertisements.ShowOptions
            {
                resultCallback = HandleAdResult
            };
            // Uses the "rewardedVideo" placement.
            UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);

            m_isPlaying_Video = true;
        }
    }

    /// <summary>
    /// Every result clears the playing flag; only Finished grants the reward.
    /// </summary>
    void HandleAdResult(UnityEngine.Advertisements.ShowResult result)
    {
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Finished:
                // The reward goes by message to the object named Button_ItemBox; if it isn't
                // found, no reward is sent.
                GameObject Obj_HintItem = GameObject.Find("Button_ItemBox");
                if (Obj_HintItem != null)
                {
                    Obj_HintItem.SendMessage("Get_VideoAd_Complete");
                }
                m_isPlaying_Video = false;
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                m_isPlaying_Video = false;
                break;
            case UnityEngine.Advertisements.ShowResult.Failed:
                m_isPlaying_Video = false;
                break;
        }
    }
}
