/*
 * Runs the title menu. Start loads GameInfo and sets up ads or the no-ads state, the sound and
 * effect toggles, the score text and the first-run close banner. Update handles Escape, polls for
 * a finished no-ads purchase and drives RewardLogic. RewardLogic is a per-frame state machine over
 * GameInfo.RewardGetPoint, which AdMobManager's reward callbacks also write. Button handlers log
 * analytics, update GameInfo settings and save, or load another scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleUI : MonoBehaviour {
    InAppManager InAppPurchaser=new InAppManager();

    public Text MyPoint;
    public GameObject EndGameShowObj;
    public Button soundOn;
    public Button soundOff;

    public Button Eff_On;
    public Button Eff_Off;

    public GameObject CloseBanner;

    public GameObject NoAdsIcon;
    GameObject InAppObj;

    /// <summary>
    /// Tracks whether the exit popup is open; Escape opens it when false and closes it when true.
    /// </summary>
    public bool EndGameShow;
    Vector3 rewardTAni;
    /// <summary>
    /// Frame counters: AniCount measures how far the reward text has risen, and rewardLightAniCount
    /// drives the reward light's blinking.
    /// </summary>
    int AniCount;
    int rewardLightAniCount;

    public GameObject RewardLight;
    public Button RewardBut;
    public Transform RewordText; 
    public Text RewardTime;
    /// <summary>
    /// Set false by noAdsSetting, which makes RewardLogic return at once.
    /// </summary>
    bool showAds=true;
    // Use this for initialization
    void Start () {
        // GameInfo must be initialized and loaded before the settings below are read.
        Single<GameInfo>.ins.Initialize();
        Single<GameInfo>.ins.NowMode = 0;
        Single<GameInfo>.ins.GameLoad();
        showAds = true;
        // With NoAdsData 1, ads are hidden. Otherwise the InApp object is created, which
        // OnClcick_NoAdsBut later needs.
        if (Single<GameInfo>.ins.NoAdsData == 1)
        {
            noAdsSetting();
        }
        else
        {
            InAppObj = new GameObject();
            InAppObj.name = "InApp";
            InAppObj.AddComponent<InAppManager>();
            Single<AdMobManager>.ins.Show_Banner();
        }
        if (Single<GameInfo>.ins.Option_Sound == 1)
        {
            soundOn.gameObject.SetActive(true);
            soundOff.gameObject.SetActive(false);
        }
        else
        {
            soundOn.gameObject.SetActive(false);
            soundOff.gameObject.SetActive(true);
        }
        soundOn.onClick.AddListener(DisableSound);
        soundOff.onClick.AddListener(EnableSound);
        Single<AnalyticsManager>.ins.LogScreen("게임메뉴");
        if (Single<GameInfo>.ins.Option_Eff == 1)
        {
            Eff_On.gameObject.SetActive(true);
            Eff_Off.gameObject.SetActive(false);
        }
        else
        {
            Eff_On.gameObject.SetActive(false);
            Eff_Off.gameObject.SetActive(true);
        }
        Eff_On.onClick.AddListener(DisableEffect);
        Eff_Off.onClick.AddListener(EnableEffect);
        EndGameShow = false;
        EndGameShowObj.SetActive(false);
		// Scores below 100000 are zero-padded to five digits, for example 750 shows as "00750".
		if (Single<GameInfo>.ins.GamePoint < 100000)
		{
			MyPoint.text = Single<GameInfo>.ins.GamePoint.ToString("D5");
		}
		else
		{
			MyPoint.text = Single<GameInfo>.ins.GamePoint.ToString();
		}
        CloseBanner.SetActive(false);
        // BannerShow 0 means the close banner has not been shown yet. It is shown and the flag
        // becomes 1, and OneClick_CloseBannerEnd later sets it to 2. Otherwise the title sound
        // plays now.
        if (Single<GameInfo>.ins.BannerShow == 0)
        {
            CloseBanner.SetActive(true);
            Single<GameInfo>.ins.BannerShow = 1;
        }
        else
        {
            Single<GameInfo>.ins.OneSoundPlay("GlowPingPong");
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape first closes the close banner if it is open, then toggles the exit popup.
            if (Single<GameInfo>.ins.BannerShow == 1)
            {
                OneClick_CloseBannerEnd();
            }
            else if (EndGameShow == false)
            {
                ExitGame();
            }
            else
            {
                ExitGame_Out();
            }
        }
        RewardLogic();

        // The purchase flag is cleared after handling, so noAdsSetting runs once per purchase.
        if (Single<GameInfo>.ins.InAppBuyCheck == 1)
        {
            noAdsSetting();
            Single<GameInfo>.ins.InAppBuyCheck = 0;
        }
    }

    public void GoOnePlayer()
    {
        Single<GameInfo>.ins.OneSoundPlay("buttonClick");
        Single<GameInfo>.ins.NowMode = 1;
        Single<AnalyticsManager>.ins.LogEvent("게임메뉴", "버튼 클릭", "1인 플레이", 0);
        Single<AnalyticsManager>.ins.LogScreen("1P 레벨 선택");
        SceneManager.LoadScene("Level Select");
    }
    public void GoTwoPlayer()
    {
        Single<AdMobManager>.ins.Hide_Banner();
        Single<GameInfo>.ins.NowMode = 2;
        Single<AnalyticsManager>.ins.LogEvent("게임메뉴", "버튼 클릭", "2인 플레이", 0);
        Single<AnalyticsManager>.ins.LogScreen("2P Game");
        Single<GameInfo>.ins.OneSoundPlay("buttonClick");
        SceneManager.LoadScene("2PlayerMode");
    }

    public void EnableSound()
    {
        Single<AnalyticsManager>.ins.LogEvent("게임메뉴", "버튼 클릭", "사운드 온", 0);
        Single<GameInfo>.ins.Option_Sound = 1;
        Single<GameInfo>.ins.OneSoundPlay("buttonClick");
        soundOn.gameObject.SetActive(true);
        soundOff.gameObject.SetActive(false);
        Single<GameInfo>.ins.Save();
    }
    public void DisableSound()
    {
        Single<GameInfo>.ins.Option_Sound = 0;
        Single<AnalyticsManager>.ins.LogEvent("게임메뉴", "버튼 클릭", "사운드 오프", 0);
        soundOn.gameObject.SetActive(false);
        soundOff.gameObject.SetActive(true);
        Single<GameInfo>.ins.Save();
    }
    public void EnableEffect()
    {

        Single<AnalyticsManager>.ins.LogEvent("게임메뉴", "버튼 클릭", "이펙트 온", 0);
        Single<GameInfo>.ins.Option_Eff = 1;
        Single<GameInfo>.ins.OneSoundPlay("buttonClick");
        Eff_On.gameObject.SetActive(true);
        Eff_Off.gameObject.SetActive(false);
        Single<GameInfo>.ins.Save();
    }
    public void DisableEffect()
    {

        Single<GameInfo>.ins.Option_Eff = 0;
        Single<AnalyticsManager>.ins.LogEvent("게임메뉴", "버튼 클릭", "이펙트 오프", 0);
        Single<GameInfo>.ins.OneSoundPlay("buttonClick");
        Eff_On.gameObject.SetActive(false);
        Eff_Off.gameObject.SetActive(true);
        Single<GameInfo>.ins.Save();
    }

    public void OnClick_Leaderboard()
    {
        Single<AnalyticsManager>.ins.LogEvent("게임메뉴", "버튼 클릭", "리더보드", 0);
        Single<GPlayManager>.ins._ScoreLeaderboard();
    }

    public void OnClick_Achievements()
    {
        Single<AnalyticsManager>.ins.LogEvent("게임메뉴", "버튼 클릭", "업적페이지", 0);
        Single<GPlayManager>.ins._ShowAchievements();
    }

    public void OnClick_MoreGames()
    {
        Single<AnalyticsManager>.ins.LogEvent("게임메뉴", "버튼 클릭", "기타게임", 0);
        Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
    }

    public void ExitGame()
    {
        Single<AnalyticsManager>.ins.LogEvent("종료", "버튼 클릭", "팝업 호출", 0);
        EndGameShowObj.SetActive(true);
        EndGameShow = true;
    }

    public void ExitGame_Out()
    {
        Single<AnalyticsManager>.ins.LogEvent("종료", "버튼 클릭", "종료 취소", 0);
        EndGameShowObj.SetActive(false);
        EndGameShow = false;
    }

    public void ExitGame_Ok()
    {
        Single<AnalyticsManager>.ins.LogEvent("종료", "버튼 클릭", "종료", 0);
        Application.Quit();
    }

    public void ExitWebViewClick()
    {
        Single<AnalyticsManager>.ins.LogEvent("종료", "배너 클릭", "종료 배너", 0);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.prinevik.glowbricks");
    }


    public void OneClick_SkinShop()
    {
        Single<AnalyticsManager>.ins.LogEvent("게임메뉴", "버튼 클릭", "스킨 상점", 0);
        Single<GameInfo>.ins.OneSoundPlay("buttonClick");
        SceneManager.LoadScene("SkinShop");
    }

    void OneClick_RewardVideo()
    {
        // State 1 waits for the ad result, and the button's next use is pushed 180 seconds into
        // the future.
        Single<GameInfo>.ins.RewardGetPoint = 1;
        Single<GameInfo>.ins.RewardReTime = Time.time + 180f;
        RewardBut.onClick.RemoveAllListeners();
        RewardBut.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
        Single<AdMobManager>.ins.Show_RewardBasedVideo();
    }
    /// <summary>
    /// The states are: 0 is idle and clickable, 1 waits for the ad, 2 is the reward granted, 3
    /// animates the text, 4 resets the text and score, 5 holds, and 6 restores the button.
    /// </summary>
    void RewardLogic()
    {
        if (showAds == false)
            return;
        // Any non-zero state greys the button and strips its listener every frame, so only case 0
        // or case 6 can hand it back.
        if (Single<GameInfo>.ins.RewardGetPoint != 0)
        {
            RewardBut.onClick.RemoveAllListeners();
            RewardBut.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
        }
        switch (Single<GameInfo>.ins.RewardGetPoint)
        {
            // The state stays 0, so the listener is cleared before it is added again each frame.
            case 0:
                RewardBut.onClick.RemoveAllListeners();
                RewardBut.onClick.AddListener(OneClick_RewardVideo);
                Single<GameInfo>.ins.RewardGetPoint = 0;
                RewordText.gameObject.SetActive(false);
                break;
            case 1:
                break;
            case 2:
                AniCount = 0;
                RewordText.gameObject.SetActive(true);
                // Saves once when a reward arrives, then moves straight on to the animation.
                Single<GameInfo>.ins.Save();
                Single<GameInfo>.ins.RewardGetPoint = 3;
                break;
            case 3:
                // The text rises 3 units per frame. AniCount reaches 21 before the state moves on,
                // a total rise of 63.
                AniCount += 1;
                rewardTAni = RewordText.localPosition;
                rewardTAni.y += 3;
                RewordText.localPosition = rewardTAni;
                if (AniCount > 20)
                    Single<GameInfo>.ins.RewardGetPoint = 4;
                break;
            case 4:
                RewordText.gameObject.SetActive(false);
                // Moves the text back by the same 3 * AniCount, for example 63 units, so the next
                // reward starts from the original spot.
                RewordText.localPosition -= new Vector3(0, 3 * AniCount, 0);
			if (Single<GameInfo>.ins.GamePoint < 100000)
			{
				MyPoint.text = Single<GameInfo>.ins.GamePoint.ToString("D5");
			}
			else
			{
				MyPoint.text = Single<GameInfo>.ins.GamePoint.ToString();
			}
                // State 5 holds until the cooldown check below forces state 6.
                Single<GameInfo>.ins.RewardGetPoint = 5;
                break;
            case 5:
                break;
            case 6:
                RewardBut.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                // The button is whitened and a listener is added; setting state 0 lets the next
                // frame keep it active.
                RewardBut.onClick.AddListener(OneClick_RewardVideo);
                Single<GameInfo>.ins.RewardGetPoint = 0;
                break;
        }

        if (Single<GameInfo>.ins.RewardReTime - Time.time > 0)
        {
            // For example, 125.7 seconds left gives tf 2 and ts 5, shown as "02:05".
            int tf = (int)((Single<GameInfo>.ins.RewardReTime - Time.time) / 60);
            int ts = (int)((Single<GameInfo>.ins.RewardReTime - Time.time) % 60);
            RewardTime.text = tf.ToString("D2") + ":" + ts.ToString("D2");
        }
        else
        {
            RewardTime.text = "00:00";
            rewardLightAniCount++;
            if (rewardLightAniCount > 100000)
                rewardLightAniCount = 0;
            // Once the cooldown is over, the light shows for 15 frames and hides for 15. The
            // counter wraps past 100000 to stay bounded.
            if (rewardLightAniCount % 30 < 15)
                RewardLight.SetActive(true);
            else
                RewardLight.SetActive(false);
        }
        // After the cooldown, the state is forced to 6 every frame, so the next frame's case 6
        // restores the button.
        if (Single<GameInfo>.ins.RewardReTime - Time.time < 0)
        {
            Single<GameInfo>.ins.RewardGetPoint = 6;
        }
    }
    public void OneClick_CloseBannerEnd()
    {
        Single<GameInfo>.ins.OneSoundPlay("GlowPingPong");
        CloseBanner.SetActive(false);
        Single<GameInfo>.ins.BannerShow = 2;
    }

    public void OnClcick_NoAdsBut()
    {
        // InAppObj exists only when Start took the ads branch, that is, when NoAdsData was not 1.
        InAppManager InAppBuyObj = InAppObj.GetComponent<InAppManager>();
        InAppPurchaser = InAppBuyObj;
        InAppPurchaser.BuyProductID("no_ads");
    }

    /// <summary>
    /// Hides the banner and every reward widget, and stops RewardLogic through showAds.
    /// </summary>
    void noAdsSetting()
    {
        Single<AdMobManager>.ins.Hide_Banner();
        NoAdsIcon.SetActive(false);
        RewardLight.SetActive(false);
        RewardBut.gameObject.SetActive(false);
        RewordText.gameObject.SetActive(false);
        RewardTime.gameObject.SetActive(false);
        showAds = false;
    }

    public void TestGoogle()
    {
        Single<GPlayManager>.ins.LogoutGPGS();
    }
    public void TestGoogle2()
    {
        Single<GPlayManager>.ins.LoginGPGS();
    }
}
