/*
 * Runs the match screen UI: it copies both scores from GameInfo every frame, handles pause and
 * resume, and shows the game-over panel with winner and loser markers. Pause and resume set
 * Time.timeScale to 0 or 1, and GameStop records which of the two is showing so Escape can toggle
 * it. P1Win and P2Win end a match by freezing time, awarding points and leaderboard entries when
 * NowMode is 1, and then calling OnGameOver to show the result and save. Quit and Retry restore
 * the time scale and clear the scores before loading a scene, and Retry may show an interstitial
 * ad first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class GameUI : MonoBehaviour {

    public Text GetPointText;
    public Text NowPointText;

    public GameObject PausePanel;
    public GameObject GameOverPanel;

    public Button pauseButton;
    public Button resumeButton;
    public Button restartButton;
    public Button quitOnPauseButton;
    public Button quitOnGameOverButton;
    public Button retryButton;

    public GameObject loser1;
    public GameObject winner1;
    public GameObject loser2;
    public GameObject winner2;

    public Text score1;
    public Text score2;

    /// <summary>
    /// Set by P1Win or P2Win just before OnGameOver reads it to pick the markers.
    /// </summary>
    private bool p1Win;
    /// <summary>
    /// True while the pause panel is open.
    /// </summary>
    private bool GameStop;
    
	void Start ()
    {
        PausePanel.SetActive(false);
        GameOverPanel.SetActive(false);

        SetupButton();

        score1.text = "" + GameInfo.ins.score1;
        score2.text = "" + GameInfo.ins.score2;

        GameInfo.ins.isGameOver = false;

        GameStop = false;
    }

    void Update()
    {
        // Refreshed every frame because other code changes the scores during play.
        score1.text = "" + GameInfo.ins.score1;
        score2.text = "" + GameInfo.ins.score2;

        // Update still runs while timeScale is 0, so Escape works while the game is paused.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(GameStop)
                Resume();
            else
                Pause();
        }
    }

    /// <summary>
    /// Opens the pause panel when the application is paused, unless it is already open.
    /// </summary>
    void OnApplicationPause()
    {
        if(!GameStop)
            Pause();
    }

    /// <summary>
    /// 버튼 셋업
    /// </summary>
    void SetupButton()
    {
        pauseButton.onClick.AddListener(Pause);
        resumeButton.onClick.AddListener(Resume);
        quitOnPauseButton.onClick.AddListener(Quit);
        quitOnGameOverButton.onClick.AddListener(Quit);
        restartButton.onClick.AddListener(Retry);
        retryButton.onClick.AddListener(Retry);
    }

    /// <summary>
    /// 일시정지 버튼
    /// </summary>
    void Pause()
    {
        // A finished match stays frozen on its result; pausing it would let Resume restart the play.
        if (GameInfo.ins.isGameOver)
            return;
        Single<AnalyticsManager>.ins.LogEvent("게임", "Resume", "일시정지", 0);
        GameStop = true;
        GameInfo.ins.OneSoundPlay("buttonClick");
        PausePanel.SetActive(true);
        // A timeScale of 0 stops FixedUpdate, which freezes the physics, the AI mallet and the
        // puck.
        Time.timeScale = 0;
    }

    

    /// <summary>
    /// 일시정지 시 다시 하기 버튼
    /// </summary>
    void Resume()
    {
        Single<AnalyticsManager>.ins.LogEvent("게임", "Pause", "일시정지 해제", 0);
        GameStop = false;
        GameInfo.ins.OneSoundPlay("buttonClick");
        PausePanel.SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// 일시정지 시 종료 버튼
    /// </summary>
    void Quit()
    {
        Single<AnalyticsManager>.ins.LogEvent("게임", "게임종료", "타이틀 로", 0);
        GameInfo.ins.OneSoundPlay("buttonClick");
        // Time.timeScale is global and outlives scene loads, so without this reset the title scene
        // would open frozen.
        Time.timeScale = 1;
        GameInfo.ins.ResetScore();
        SceneManager.LoadScene(Constants.TITLE_SCENE);
    }

    /// <summary>
    /// 재시작 버튼
    /// </summary>
    void Retry()
    {
        Single<AnalyticsManager>.ins.LogEvent("게임", "게임종료", "다시 하기", 0);
        GameInfo.ins.OneSoundPlay("buttonClick");
        Time.timeScale = 1;
        GameInfo.ins.ResetScore();
        call_Interstitial();
        // Reloads the current scene by its build index, which starts a fresh match.
        SceneManager.LoadScene(Application.loadedLevel);
    }

    /// <summary>
    /// In solo mode, every finished match counts as a play, whether it was won or lost. Save then
    /// stores the points and counters updated by P1Win or P2Win.
    /// </summary>
    void OnGameOver()
    {
        if (GameInfo.ins.NowMode == 1)
        {
            Debug.Log("플레이 카운트");
            GameInfo.ins.SoloPlayCount++;
            Single<GPlayManager>.ins._AddLeaderboardData("LEADERBOARD_PLAY_ID", GameInfo.ins.SoloPlayCount);
        }

        GameOverPanel.SetActive(true);
         
        
        if(p1Win)
        {
            winner1.SetActive(true);
            loser1.SetActive(false);

            winner2.SetActive(false);
            loser2.SetActive(true);
        }
        else
        {
            winner1.SetActive(false);
            loser1.SetActive(true);

            winner2.SetActive(true);
            loser2.SetActive(false);
        }

        GameInfo.ins.Save();
    }

    /// <summary>
    /// 1P 승리
    /// </summary>
    public void P1Win()
    {
        // Time is frozen first so the board stays on the final position behind the result panel.
        Time.timeScale = 0;
        p1Win = true;
        Single<AnalyticsManager>.ins.LogEvent("게임", "게임 종료", "1P 승리", 0);
        if(GameInfo.ins.NowMode==1)
        {
            int GetPoint=0;

            Debug.Log("플레이어 승리");
            GameInfo.ins.SoloPlayWinCount++;
            // Level 2 pays 300 and level 3 pays 350; any other level, including 1, falls to the
            // default of 250.
            switch(GameInfo.ins.Level)
            {
                default:
                    GetPoint = 250;
                    break;
                case 2:
                    GetPoint = 300;
                    break;
                case 3:
                    GetPoint = 350;
                    break;
            }
            GameInfo.ins.GamePoint+= GetPoint;
            Single<GPlayManager>.ins._AddLeaderboardData("LEADERBOARD_WIN_ID", GameInfo.ins.SoloPlayWinCount);
            // These checks are cumulative and run again on every win, so at 12 wins both the 5-win
            // and 10-win achievements are submitted again.
            if(GameInfo.ins.SoloPlayWinCount >= 5)
            {
                Single<GPlayManager>.ins._AddAchievements("ACHIEVEMENT_WIN_5_ID");
            }
            if (GameInfo.ins.SoloPlayWinCount >= 10)
            {
                Single<GPlayManager>.ins._AddAchievements("ACHIEVEMENT_WIN_10_ID");
            }
            if (GameInfo.ins.SoloPlayWinCount >= 50)
            {
                Single<GPlayManager>.ins._AddAchievements("ACHIEVEMENT_WIN_50_ID");
            }
            if (GameInfo.ins.SoloPlayWinCount >= 100)
            {
                Single<GPlayManager>.ins._AddAchievements("ACHIEVEMENT_WIN_100_ID");
            }


            GetPointText.text = "GET POINT : " + GetPoint;
            NowPointText.text = "MY POINT : " + GameInfo.ins.GamePoint; 
        }


        OnGameOver();

    }

    /// <summary>
    /// 2P 승리
    /// </summary>
    public void P2Win()
    {
        Time.timeScale = 0;
        p1Win = false;
        Single<AnalyticsManager>.ins.LogEvent("게임", "게임 종료", "2P 승리", 0);
        if (GameInfo.ins.NowMode == 1)
        {
            // A solo loss still earns a flat 50 points, whatever the level.
            int GetPoint = 50;
            Debug.Log("플레이어 패배");
          
            GameInfo.ins.GamePoint += GetPoint;
            
            GetPointText.text = "GET POINT : " + GetPoint;
            NowPointText.text = "MY POINT : " + GameInfo.ins.GamePoint;
        }

        OnGameOver();
    }

    /// <summary>
    /// TempSaveFile[0] counts calls and is shared with LevelSelectUI. The count goes 1, 2 (ad), 3,
    /// 4, then 5, which resets to 0, so an ad shows once every five calls. When NoAdsData is 1, the
    /// method returns before counting.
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
        if (GameInfo.ins.TempSaveFile[0] >4)
        {
            GameInfo.ins.TempSaveFile[0] = 0;
        }
        GameInfo.ins.Save();

    }
}
