/*
 * Runs the skin shop scene, where the player pages through background, character and puck skins,
 * buys them with game points or equips owned ones, and can start paid purchases or a rewarded
 * video. SkinState picks the section, and BackIndex, PlayerIndex and BallIndex hold the skin on
 * screen. The button handlers change these and then call ShowPage, which rebuilds the panel from
 * them and from the ownership flags in the shared GameInfo singleton. Equips and point purchases
 * are written back to GameInfo and saved. Update polls the Escape key, drives the reward-video
 * state machine every frame and refreshes the store icons after a paid purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SkinShop : MonoBehaviour {

    public GameObject BackSkin;
    public GameObject PlaySkin;
    public GameObject BallSkin;
    public GameObject BallShow;
    public GameObject BuyPopup;
    public GameObject BuyPopup2;
    public Text GamePoint;

    public GameObject NoAdsIcon;
    public GameObject SkinNoAdsSet;

    public GameObject AllStage;
    public GameObject AllPlayer;
    public GameObject AllBall;

    /// <summary>
    /// Cleared by InAppIconSetting when ads have been removed; RewardLogic returns at once while it
    /// is false.
    /// </summary>
    private bool showAds = true;

    /// <summary>
    /// Shop section on screen: 0 background, 1 character, 2 puck. ShowPage, retBuyPoint and the
    /// click handlers all branch on it.
    /// </summary>
    private int SkinState;
    /// <summary>
    /// The three indices are 0-based, while the resource folders they load from are numbered index
    /// + 1.
    /// </summary>
    private int BackIndex;      // 게임 배경 인덱스
    private int PlayerIndex;    // 게임 캐릭터 인덱스
    private int BallIndex;      // 게임 퍽 인덱스

    /// <summary>
    /// InAppCall replaces this with the component on InAppObj before every purchase call.
    /// </summary>
    InAppManager InAppPurchaser = new InAppManager();

    /// <summary>
    /// 1 while a buy popup is open and 0 otherwise; Update reads it to decide what Escape does.
    /// </summary>
    private int BackKeyState;
    
    /// <summary>
    /// Holds the object created in Awake; InAppCall looks up the purchase component on it.
    /// </summary>
    private GameObject InAppObj;

    void Awake()
    {
        // A separate object carries the purchase component so that InAppCall can find it later.
        InAppObj = new GameObject();
        InAppObj.name = "InApp";
        InAppObj.AddComponent<InAppManager>();

        Single<AnalyticsManager>.ins.LogScreen("스킨 상점");

        SkinState = 0;

        BackKeyState = 0;
        // The shop opens on the skins already equipped, so the first page shows the current choice
        // with its Equip mark.
        BackIndex = Single<GameInfo>.ins.GameBackSkin;
        PlayerIndex = Single<GameInfo>.ins.GameCharSkin;
        BallIndex = Single<GameInfo>.ins.GameBallSkin;

        // Set before InAppIconSetting runs, which turns it off again if ads have been removed.
        showAds = true;
        ShowPage();

        InAppIconSetting();
    }

	// Update is called once per frame
	void Update () {
        // 핸드폰 뒤로 가기 버튼
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // While a popup is open, Escape only closes it; otherwise it leaves for the title
            // scene.
            if (BackKeyState == 1)
            {
                OneClick_BuyItemNo();
            }
            else
            {
                OneClick_ExitSkinShop();
            }
        }

        // Called every frame because the reward state and the cooldown display only advance here.
        RewardLogic();

        // InAppBuyCheck is set after a purchase; it is cleared here so the icons are refreshed
        // once per purchase and the title does not take a skin purchase for removed ads.
        if (Single<GameInfo>.ins.InAppBuyCheck == 1)
        {
            InAppIconSetting();
            Single<GameInfo>.ins.InAppBuyCheck = 0;
        }
	}

    /// <summary>
    /// Hides every panel and popup, then shows the current section's panel with the selected skin's
    /// sprites, an Equip mark if it is the equipped skin and, if its ownership flag is 0, a lock
    /// with the price. Because it hides the popups and sets BackKeyState to 0, every handler that
    /// calls it leaves the popup state reset.
    /// </summary>
    void ShowPage()
    {
        Text[] t = new Text[2];
        Image[] img = new Image[7];

        BackSkin.SetActive(false);
        PlaySkin.SetActive(false);
        BallSkin.SetActive(false);
        BallShow.SetActive(false);
        BuyPopup.SetActive(false);
        BuyPopup2.SetActive(false);
        BackKeyState = 0;

        switch (SkinState)
        {
            case 0: // 배경 스킨샵
                // Folders are 1-based: BackIndex 2 loads Skin/3/Background/NormalBG.
                int backSkinIndexNum = BackIndex + 1;
                string back_path = "Skin/" + backSkinIndexNum + "/Background/NormalBG";

                BackSkin.SetActive(true);
                img[0] = BackSkin.transform.FindChild("Equip").GetComponent<Image>();
                // Equip, Lock and both price texts start hidden and are turned on below only when
                // they apply.
                img[0].gameObject.SetActive(false);
                img[1] = BackSkin.transform.FindChild("Lock").GetComponent<Image>();
                img[1].gameObject.SetActive(false);
                t[0] = BackSkin.transform.FindChild("BuyPoint").GetComponent<Text>();
                t[0].gameObject.SetActive(false);
                t[1] = BackSkin.transform.FindChild("BuyPointTitle").GetComponent<Text>();
                t[1].gameObject.SetActive(false);

                img[2] = BackSkin.transform.FindChild("Skin").GetComponent<Image>();
                img[2].sprite = Resources.Load<Sprite>(back_path);

                if (Single<GameInfo>.ins.GameBackSkin == BackIndex)
                {
                    img[0].gameObject.SetActive(true);
                }

                // Flag 0 means not owned, so the lock and the zero-padded price appear, e.g. index
                // 3 shows 03000; flag 1 shows only the skin.
                switch(Single<GameInfo>.ins.Skin_Back[BackIndex])
                {
                    case 0:
                        img[1].gameObject.SetActive(true);
                        t[0].gameObject.SetActive(true);
                        t[0].text = retBuyPoint().ToString("D5");
                        t[1].gameObject.SetActive(true);
                        break;
                    case 1:
                        break;
                }
                break;
            case 1: // 캐릭터 스킨샵
                int charSkinIndexNum = PlayerIndex + 1;
                string char_path = "Skin/" + charSkinIndexNum + "/Player/";

                PlaySkin.SetActive(true);
                img[0] = PlaySkin.transform.FindChild("Equip").GetComponent<Image>();
                img[0].gameObject.SetActive(false);
                img[1] = PlaySkin.transform.FindChild("Lock").GetComponent<Image>();
                img[1].gameObject.SetActive(false);
                t[0] = PlaySkin.transform.FindChild("BuyPoint").GetComponent<Text>();
                t[0].gameObject.SetActive(false);
                t[1] = PlaySkin.transform.FindChild("BuyPointTitle").GetComponent<Text>();
                t[1].gameObject.SetActive(false);

                // Both mallets and their shadows come from one skin folder, e.g. PlayerIndex 0
                // loads Skin/1/Player/Mallet1 and Mallet1_shadow.
                img[2] = PlaySkin.transform.FindChild("P1").FindChild("Skin").GetComponent<Image>();
                img[2].sprite = Resources.Load<Sprite>(char_path + "Mallet1");
                img[3] = PlaySkin.transform.FindChild("P1").FindChild("Image").GetComponent<Image>();
                img[3].sprite = Resources.Load<Sprite>(char_path + "Mallet1_shadow");
                img[4] = PlaySkin.transform.FindChild("P2").FindChild("Skin").GetComponent<Image>();
                img[4].sprite = Resources.Load<Sprite>(char_path + "Mallet2");
                img[5] = PlaySkin.transform.FindChild("P2").FindChild("Image").GetComponent<Image>();
                img[5].sprite = Resources.Load<Sprite>(char_path + "Mallet2_shadow");

                if (Single<GameInfo>.ins.GameCharSkin == PlayerIndex)
                {
                    img[0].gameObject.SetActive(true);
                }

                switch(Single<GameInfo>.ins.Skin_Char[PlayerIndex])
                {
                    case 0:
                        img[1].gameObject.SetActive(true);
                        t[0].gameObject.SetActive(true);
                        t[0].text = retBuyPoint().ToString("D5");
                        t[1].gameObject.SetActive(true);
                        break;
                    case 1:
                        break;
                    case 2:
                        break;
                }
                break;
            case 2: // 퍽 스킨샵
                int ballSkinIndexNum = BallIndex + 1;
                // Puck sprites are loaded from the Player folder of the skin.
                string ball_path = "Skin/" + ballSkinIndexNum + "/Player/";

                BallSkin.SetActive(true);
                BallShow.SetActive(false);
                img[0] = BallSkin.transform.FindChild("Equip").GetComponent<Image>();
                img[0].gameObject.SetActive(false);
                img[1] = BallSkin.transform.FindChild("Lock").GetComponent<Image>();
                img[1].gameObject.SetActive(false);
                t[0] = BallSkin.transform.FindChild("BuyPoint").GetComponent<Text>();
                t[0].gameObject.SetActive(false);
                t[1] = BallSkin.transform.FindChild("BuyPointTitle").GetComponent<Text>();
                t[1].gameObject.SetActive(false);

                img[2] = BallSkin.transform.FindChild("Skin").GetComponent<Image>();
                img[2].sprite = Resources.Load<Sprite>(ball_path + "Puck");

                // Only folders 4, 8 and 10 get the light background behind the puck; for all
                // others BallShow stays hidden.
                switch (ballSkinIndexNum)
                {
                    case 8:
                    case 10:
                    case 4:
                        BallShow.SetActive(true);
                        BallShow.GetComponent<Image>().sprite = Resources.Load<Sprite>("Skin/" + ballSkinIndexNum + "/Background/NormalBG_Light");
                        break;
                }
                if (Single<GameInfo>.ins.GameBallSkin == BallIndex)
                {
                    img[0].gameObject.SetActive(true);
                }

                switch (Single<GameInfo>.ins.Skin_Ball[BallIndex])
                {
                    case 0:
                        img[1].gameObject.SetActive(true);
                        t[0].gameObject.SetActive(true);
                        t[0].text = retBuyPoint().ToString("D5");
                        t[1].gameObject.SetActive(true);
                        break;
                    case 1:
                        break;
                }
                break;
        }

        // Below 100000 the balance is zero-padded to five digits (730 becomes 00730); larger
        // values print in full.
        if (Single<GameInfo>.ins.GamePoint < 100000)
        {
            GamePoint.text = Single<GameInfo>.ins.GamePoint.ToString("D5");
        }
        else
        {
            GamePoint.text = Single<GameInfo>.ins.GamePoint.ToString();
        }
    }

    // 각 인덱스 선택시 구매 조건 포인트 리턴
    int retBuyPoint()
    {
        // Price is 1000 points per index step in every section: index 0 is free and index 4 costs
        // 4000. An index outside 0..10 keeps the price at 0.
        int buyPoint = 0;
        switch (SkinState)
        {
            case 0: // 배경 스킨
                switch (BackIndex) { 
                    case 0: buyPoint =     0; break;
                    case 1: buyPoint =  1000; break;
                    case 2: buyPoint =  2000; break;
                    case 3: buyPoint =  3000; break;
                    case 4: buyPoint =  4000; break;
                    case 5: buyPoint =  5000; break;
                    case 6: buyPoint =  6000; break;
                    case 7: buyPoint =  7000; break;
                    case 8: buyPoint =  8000; break;
                    case 9: buyPoint =  9000; break;
                    case 10: buyPoint = 10000; break;
                }
                break;
            case 1: // 캐릭터 스킨
                switch (PlayerIndex) {
                    case 0: buyPoint = 0; break;
                    case 1: buyPoint = 1000; break;
                    case 2: buyPoint = 2000; break;
                    case 3: buyPoint = 3000; break;
                    case 4: buyPoint = 4000; break;
                    case 5: buyPoint = 5000; break;
                    case 6: buyPoint = 6000; break;
                    case 7: buyPoint = 7000; break;
                    case 8: buyPoint = 8000; break;
                    case 9: buyPoint = 9000; break;
                    case 10: buyPoint = 10000; break;
                }
                break;
            case 2: // 퍽 스킨
                switch (BallIndex) {
                    case 0: buyPoint = 0; break;
                    case 1: buyPoint = 1000; break;
                    case 2: buyPoint = 2000; break;
                    case 3: buyPoint = 3000; break;
                    case 4: buyPoint = 4000; break;
                    case 5: buyPoint = 5000; break;
                    case 6: buyPoint = 6000; break;
                    case 7: buyPoint = 7000; break;
                    case 8: buyPoint = 8000; break;
                    case 9: buyPoint = 9000; break;
                    case 10: buyPoint = 10000; break;
                }
                break;
        }

        return buyPoint;
    }

    // 뒤로가는 버튼
    public void OneClick_ExitSkinShop()
    {
        Single<AnalyticsManager>.ins.LogEvent("스킨상점", "버튼 클릭", "타이틀 로", 0);

        
        Single<GameInfo>.ins.OneSoundPlay("buttonClick");
        // Loading Title ends this scene; equips and purchases have already been saved when they
        // happened.
        SceneManager.LoadScene("Title");
    }

    // 배경 스킨샵으로 가는 버튼
    public void OneClick_BackSkin()
    {
        Single<GameInfo>.ins.OneSoundPlay("buttonClick");

        // Each section keeps its own index, so switching back shows the skin last viewed there.
        SkinState = 0;
        ShowPage();
    }

    // 캐릭터 스킨샵으로 가는 버튼
    public void OneClick_CharSkin()
    {
        Single<GameInfo>.ins.OneSoundPlay("buttonClick");

        SkinState = 1;
        ShowPage();
    }

    // 퍽 스킨샵으로 가는 버튼
    public void OneClick_BallSkin()
    {
        Single<GameInfo>.ins.OneSoundPlay("buttonClick");

        SkinState = 2;
        ShowPage();
    }

    // 좌측 버튼
    public void OneClick_LL_Click()
    { 
        Single<GameInfo>.ins.OneSoundPlay("buttonClick");

        // Only the current section's index moves, and it wraps within 0..9: stepping left from 0
        // gives 9.
        switch (SkinState)
        {
            case 0:
                BackIndex--;
                if (BackIndex < 0)
                {
                    BackIndex = 9;
                }
                break;
            case 1:
                PlayerIndex--;
                if (PlayerIndex < 0)
                {
                    PlayerIndex = 9;
                }
                break;
            case 2:
                BallIndex--;
                if (BallIndex < 0)
                {
                    BallIndex = 9;
                }
                break;
        }
        ShowPage();
    }

    // 우측 버튼
    public void OneClick_RR_Click()
    {
        Single<GameInfo>.ins.OneSoundPlay("buttonClick");

        // Stepping right from 9 wraps back to 0.
        switch (SkinState)
        {
            case 0:
                BackIndex++;
                if (BackIndex > 9)
                {
                    BackIndex = 0;
                }
                break;
            case 1:
                PlayerIndex++;
                if (PlayerIndex > 9)
                {
                    PlayerIndex = 0;
                }
                break;
            case 2:
                BallIndex++;
                if (BallIndex > 9)
                {
                    BallIndex = 0;
                }
                break;
        }
        ShowPage();
    }

    // OK 버튼
    public void OneClick_OK_Click()
    {
        Single<GameInfo>.ins.OneSoundPlay("buttonClick");

        switch (SkinState)
        {
            case 0:     // 배경 스킨
                // OK on the skin that is already equipped does nothing.
                if(BackIndex != Single<GameInfo>.ins.GameBackSkin)
                {
                    // Any flag other than 1 counts as not owned and opens the buy popup; an owned
                    // skin is equipped, saved and redrawn at once.
                    if (Single<GameInfo>.ins.Skin_Back[BackIndex] != 1)
                    {
                        // 미구매 아이템 팝업
                        BuyPopupOpen();
                    }
                    else
                    {
                        // 장착
                        Single<GameInfo>.ins.GameBackSkin = BackIndex;
                        Single<GameInfo>.ins.Save();
                        ShowPage();
                    }
                }
                break;
            case 1:     // 플레이어 스킨
                if (PlayerIndex != Single<GameInfo>.ins.GameCharSkin)
                {
                    if (Single<GameInfo>.ins.Skin_Char[PlayerIndex] != 1)
                    {
                        // 미구매 아이템 팝업
                        BuyPopupOpen();
                    }
                    else
                    {
                        // 장착
                        Single<GameInfo>.ins.GameCharSkin = PlayerIndex;
                        Single<GameInfo>.ins.Save();
                        ShowPage();
                    }
                }
                break;
            case 2:     // 퍽 스킨
                if (BallIndex != Single<GameInfo>.ins.GameBallSkin)
                {
                    if (Single<GameInfo>.ins.Skin_Ball[BallIndex] != 1)
                    {
                        // 미구매 아이템 팝업
                        BuyPopupOpen();
                    }
                    else
                    {
                        // 장착
                        Single<GameInfo>.ins.GameBallSkin = BallIndex;
                        Single<GameInfo>.ins.Save();
                        ShowPage();
                    }
                }
                break;
        }
    }

    void BuyPopupOpen()
    {
        Transform t;
        // The background section uses BuyPopup2, while the character and puck sections share
        // BuyPopup.
        if (SkinState != 0)
        {
            BuyPopup.SetActive(true);
            t = BuyPopup.transform;
        }
        else
        {
            BuyPopup2.SetActive(true);
            t = BuyPopup2.transform;
        }

        // Makes Escape close this popup instead of leaving the shop; ShowPage sets it back to 0.
        BackKeyState = 1;

        Transform[] pt = new Transform[2];

        Image img = t.FindChild("Image").GetComponent<Image>();
        Text PointText = t.FindChild("BuyPoint").GetComponent<Text>();

        pt[0] = t.FindChild("Popup");
        pt[1] = t.FindChild("PopupNoMoney");

        // Exactly one inner panel is shown: Popup when the balance covers the price, PopupNoMoney
        // otherwise.
        pt[0].gameObject.SetActive(false);
        pt[1].gameObject.SetActive(false);

        PointText.text = "Item Buy Point :\n" + retBuyPoint();
        if (Single<GameInfo>.ins.GamePoint >= retBuyPoint())
        {
            pt[0].gameObject.SetActive(true);
        }
        else
        {
            pt[1].gameObject.SetActive(true);
        }

        // Preview image is the selected background, the first mallet or the puck of the selected
        // skin.
        switch (SkinState)
        {
            case 0:     // 배경 스킨
                int backSkinIndexNum = BackIndex + 1;
                string back_path = "Skin/" + backSkinIndexNum + "/Background/NormalBG";
                img.sprite = Resources.Load<Sprite>(back_path);
                break;
            case 1:     // 플레이어 스킨
                int charSkinIndexNum = PlayerIndex + 1;
                string char_path = "Skin/" + charSkinIndexNum + "/Player/";

                img.sprite = Resources.Load<Sprite>(char_path + "Mallet1");
                break;
            case 2:     // 퍽 스킨
                int ballSkinIndexNum = BallIndex + 1;
                string ball_path = "Skin/" + ballSkinIndexNum + "/Player/";

                img.sprite = Resources.Load<Sprite>(ball_path + "Puck");
                break;
        }
    }

    /// <summary>
    /// Checks the balance again, then deducts the price, marks the skin owned and equips it; with
    /// 5200 points, a 4000-point skin leaves 1200. Save and ShowPage run even when the balance is
    /// short, so the popup closes either way.
    /// </summary>
    public void OneClick_BuyItemOk() 
    {
        switch (SkinState)
        {
            case 0:     // 배경 스킨
                if (Single<GameInfo>.ins.GamePoint >= retBuyPoint())
                {
                    // 구매 후
                    Single<GameInfo>.ins.GamePoint -= retBuyPoint();
                    Single<GameInfo>.ins.Skin_Back[BackIndex] = 1;
                    Single<GameInfo>.ins.GameBackSkin = BackIndex;
                }
                break;
            case 1:     // 플레이어 스킨
                if (Single<GameInfo>.ins.GamePoint >= retBuyPoint())
                {
                    Single<GameInfo>.ins.GamePoint -= retBuyPoint();
                    Single<GameInfo>.ins.Skin_Char[PlayerIndex] = 1;
                    Single<GameInfo>.ins.GameCharSkin = PlayerIndex;
                }
                break;
            case 2:     // 퍽 스킨
                if (Single<GameInfo>.ins.GamePoint >= retBuyPoint())
                {
                    Single<GameInfo>.ins.GamePoint -= retBuyPoint();
                    Single<GameInfo>.ins.Skin_Ball[BallIndex] = 1;
                    Single<GameInfo>.ins.GameBallSkin = BallIndex;
                }
                break;
        }
        Single<GameInfo>.ins.Save();
        ShowPage();
    }

    /// <summary>
    /// Cancelling only redraws the page, which hides the popups and resets BackKeyState.
    /// </summary>
    public void OneClick_BuyItemNo() 
    {
        ShowPage();
    }

    /// <summary>
    /// Sets the reward state to 1, starts a 180-second cooldown, and greys out the button and
    /// removes its listener before the video is shown, so further taps do nothing.
    /// </summary>
    private void OneClick_RewardVideo()
    {
        Single<GameInfo>.ins.RewardGetPoint = 1;
        Single<GameInfo>.ins.RewardReTime = Time.time + 180;            // 3분

        RewardBut.onClick.RemoveAllListeners();
        RewardBut.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);

        Single<AdMobManager>.ins.Show_RewardBasedVideo();
    }

    /// <summary>
    /// Reward UI: a blinking light, the video button, the rising reward text and the cooldown
    /// label.
    /// </summary>
    public GameObject RewardLight;
    public Button RewardBut;
    public Transform RewordText;
    public Text RewardTime;

    /// <summary>
    /// AniCount counts the frames of the text rise, so that state 4 can move the text back by the
    /// same distance.
    /// </summary>
    private int AniCount;
    private Vector3 rewardTAni;
    private int rewardLightAniCount = 0;
    /// <summary>
    /// Frame-driven state machine on GameInfo.RewardGetPoint: 0 ready, 1 video requested, 2
    /// animation start, 3 text rising, 4 animation end, 5 idle, 6 re-enable. This method moves 2 to
    /// 3, 3 to 4, 4 to 5 and 6 to 0, and it forces 6 once the cooldown has passed.
    /// </summary>
    private void RewardLogic()
    {
        if (!showAds)
            return;

        // Every state but 0 first greys out the button and removes its listener; state 6 below
        // restores both in the same frame.
        if (Single<GameInfo>.ins.RewardGetPoint != 0)
        {
            RewardBut.onClick.RemoveAllListeners();
            RewardBut.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }

        switch (Single<GameInfo>.ins.RewardGetPoint)
        {
            case 0:     // 초기 상태
                // State 0 adds the listener again every frame. onClick keeps duplicates, so it is
                // cleared first and one tap calls the handler once.
                RewardBut.onClick.RemoveAllListeners();
                RewardBut.onClick.AddListener(OneClick_RewardVideo);

                Single<GameInfo>.ins.RewardGetPoint = 0;
                RewordText.gameObject.SetActive(false);
                break;
            case 1:
                break;
            case 2:     // 보상 연출 on
                // AniCount is reset here so that every rise starts counting from zero.
                AniCount = 0;
                RewordText.gameObject.SetActive(true);

                Single<GameInfo>.ins.RewardGetPoint = 3;
                break;
            case 3:     // 보상 연출
                AniCount++;

                rewardTAni = RewordText.localPosition;
                rewardTAni.y += 3;
                RewordText.localPosition = rewardTAni;

                // The text rises 3 units per frame, and AniCount passes 20 on the 21st frame, a
                // rise of 63 units.
                if (AniCount > 20)
                {
                    Single<GameInfo>.ins.RewardGetPoint = 4;
                }
                break;
            case 4:     // 보상 연출 끝
                RewordText.gameObject.SetActive(false);
                // Moves the text back by the whole rise (3 × 21 = 63) so the next animation starts
                // from the same place, then shows the balance, which may have changed.
                RewordText.localPosition -= new Vector3(0, 3 * AniCount, 0);

                if (Single<GameInfo>.ins.GamePoint < 100000)
                {
                    GamePoint.text = Single<GameInfo>.ins.GamePoint.ToString("D5");
                }
                else
                {
                    GamePoint.text = Single<GameInfo>.ins.GamePoint.ToString();
                }

                Single<GameInfo>.ins.RewardGetPoint = 5;
                break;
            case 5:     // 대기 상태
                break;
            case 6:
                RewardBut.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

                RewardBut.onClick.AddListener(OneClick_RewardVideo);
                Single<GameInfo>.ins.RewardGetPoint = 0;
                break;
        }

        // Remaining cooldown is shown as mm:ss: with 125.7 seconds left, m = 2 and s = 5, shown as
        // 02:05.
        if (Single<GameInfo>.ins.RewardReTime - Time.time > 0)
        {
            int m;
            int s;

            m = (int)((Single<GameInfo>.ins.RewardReTime - Time.time) / 60);
            s = (int)((Single<GameInfo>.ins.RewardReTime - Time.time) % 60);

            RewardTime.text = m.ToString("D2") + ":" + s.ToString("D2");
        }
        else
        {
            RewardTime.text = "00:00";

            // After the cooldown the light blinks, on for 15 frames and off for 15; the counter is
            // reset after 100000 to keep it bounded.
            rewardLightAniCount++;
            if(rewardLightAniCount > 100000)
            {
                rewardLightAniCount = 0;
            }
            if (rewardLightAniCount % 30 < 15)
            {
                RewardLight.SetActive(true);
            }
            else
            {
                RewardLight.SetActive(false);
            }
        }

        // After the cooldown this sets state 6 on every frame, so states 6 and 0 alternate frame
        // by frame and the button stays enabled; it also ends any of states 1 to 5.
        if (Single<GameInfo>.ins.RewardReTime - Time.time < 0)
        {
            Single<GameInfo>.ins.RewardGetPoint = 6;
        }
    }

    /// <summary>
    /// Hides the button of each product already bought and counts them, and when all four are owned
    /// it also hides the SkinNoAdsSet offer. Ad removal also hides the whole reward UI and sets
    /// showAds to false, which stops RewardLogic.
    /// </summary>
    private void InAppIconSetting()
    {
        int activeCount = 0;

        if (Single<GameInfo>.ins.NoAdsData == 1)
        {
            activeCount++;
            NoAdsIcon.SetActive(false);
            RewardLight.SetActive(false);
            RewardBut.gameObject.SetActive(false);
            RewardTime.gameObject.SetActive(false);
            RewordText.gameObject.SetActive(false);

            showAds = false;
        }

        if (Single<GameInfo>.ins.AllStage == 1)
        {
            activeCount++;
            AllStage.SetActive(false);
        }
        if (Single<GameInfo>.ins.AllPlayer == 1)
        {
            activeCount++;
            AllPlayer.SetActive(false);
        }
        if (Single<GameInfo>.ins.AllBall == 1)
        {
            activeCount++;
            AllBall.SetActive(false);
        }

        if (activeCount >= 4)
        {
            SkinNoAdsSet.SetActive(false);
        }
    }

    /// <summary>
    /// Each store button passes its own product ID to InAppCall.
    /// </summary>
    public void OnClick_NoAdsBut()
    {
        InAppCall("no_ads");
    }

    public void OnClick_Set_AdsSkin() {
        InAppCall("allskin_noad");
    }
    public void OnClick_All_Stage() {
        InAppCall("skin_stage_all");
    }
    public void OnClick_All_Player() {
        InAppCall("skin_player_all");
    }
    public void OnClick_All_Ball() {
        InAppCall("skin_ball_all");
    }

    /// <summary>
    /// Fetches the InAppManager created in Awake, keeps it in InAppPurchaser and starts the
    /// purchase of ItemId.
    /// </summary>
    void InAppCall(string ItemId)
    {
        InAppManager a = InAppObj.GetComponent<InAppManager>();
        InAppPurchaser = a;
        InAppPurchaser.BuyProductID(ItemId);
    }
}
