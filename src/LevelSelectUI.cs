/*
 * Handles the level select screen. Escape or the back button returns to the title. Each start
 * button sets GameInfo.Level to 1, 2 or 3, hides the banner and loads the single-player scene.
 * That level later scales the AI speed and cooldown and the win reward. Each start first advances
 * the same interstitial counter GameUI uses, so level starts and retries together decide when an
 * ad appears.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class LevelSelectUI : MonoBehaviour
{
 
   
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            BackToTitle();
    }

    public void BackToTitle()
    {
        GameInfo.ins.OneSoundPlay("buttonClick");
        SceneManager.LoadScene(Constants.TITLE_SCENE);
        // This line still runs because a non-additive LoadScene only switches scenes on the next
        // frame.
        Single<AnalyticsManager>.ins.LogEvent("레벨선택", "취소", "타이틀 이동", 0);
    }

    public void StartEasyGame()
    {
        call_Interstitial();
        Single<AnalyticsManager>.ins.LogEvent("레벨선택", "버튼 클릭", "이지 모드", 0);
        Single<AnalyticsManager>.ins.LogScreen("1P 이지모드");
        GameInfo.ins.OneSoundPlay("buttonClick");
        // Level must be set before the scene loads, because AIPlayer and GameUI read it during
        // play.
        GameInfo.ins.Level = 1;
        Single<AdMobManager>.ins.Hide_Banner();
        SceneManager.LoadScene(Constants.GAME_1PLAY_SCENE);
    }

    public void StartMediumGame()
    {
        call_Interstitial();
        Single<AnalyticsManager>.ins.LogEvent("레벨선택", "버튼 클릭", "미디움 모드", 0);
        Single<AnalyticsManager>.ins.LogScreen("1P 미디움모드");
        GameInfo.ins.OneSoundPlay("buttonClick");
        GameInfo.ins.Level = 2;
        Single<AdMobManager>.ins.Hide_Banner();
        SceneManager.LoadScene(Constants.GAME_1PLAY_SCENE);
    }

    public void StartHardGame()
    {
        call_Interstitial();
        Single<AnalyticsManager>.ins.LogEvent("레벨선택", "버튼 클릭", "하드 모드", 0);
        Single<AnalyticsManager>.ins.LogScreen("1P 하드모드");
        GameInfo.ins.OneSoundPlay("buttonClick");
        GameInfo.ins.Level = 3;
        Single<AdMobManager>.ins.Hide_Banner();
        SceneManager.LoadScene(Constants.GAME_1PLAY_SCENE);
    }

    /// <summary>
    /// Shows an ad when the shared counter reaches 2 and resets the counter once it passes 4.
    /// Nothing is counted when ads are removed.
    /// </summary>
    private void call_Interstitial()
    {
        if (GameInfo.ins.NoAdsData == 1)
        {

            return;
        }

        GameInfo.ins.TempSaveFile[0]++;
        Debug.Log("Start Game Open Interstitial ------------ " + GameInfo.ins.TempSaveFile[0]);
        if (GameInfo.ins.TempSaveFile[0] == 2)
        {
            Debug.Log("Open - AdMobManager.ins.Show_Interstitial ");
            Single<AdMobManager>.ins.Show_Interstitial();
        }
        if (GameInfo.ins.TempSaveFile[0] > 4)
        {
            GameInfo.ins.TempSaveFile[0] = 0;
        }
        GameInfo.ins.Save();

    }
}
