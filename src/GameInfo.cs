using UnityEngine;

/// <summary>
/// The game's state and save. The run's state (scores, mode, level, banner and reward state) lives
/// here across scenes; GameLoad and Save move the rest to and from PlayerPrefs.
/// </summary>
public class GameInfo : Single<GameInfo>
{
    public int Level;
    public int score1;
    public int score2;
    public int NowMode;
    public bool isGameOver;

    public int GamePoint;
    public int SoloPlayCount;
    public int SoloPlayWinCount;
    public int SoloPlayGoalCount;

    public int NoAdsData;
    public int Option_Sound;
    public int Option_Eff;

    public int GameBackSkin;
    public int GameCharSkin;
    public int GameBallSkin;
    public int AllStage;
    public int AllPlayer;
    public int AllBall;
    public int InAppBuyCheck;

    public int RewardGetPoint;
    public float RewardReTime;
    public int BannerShow;

    public int[] TempSaveFile;
    public int[] Skin_Back;     // 배경 스킨 보유
    public int[] Skin_Char;     // 캐릭터 스킨 보유
    public int[] Skin_Ball;     // 퍽 스킨 보유

    AudioSource audioSource;

    /// <summary>
    /// Runs once per run; later calls keep the arrays, so the run's state is left alone.
    /// </summary>
    public void Initialize()
    {
        if (TempSaveFile != null)
            return;
        TempSaveFile = new int[10];
        Skin_Back = new int[10];
        Skin_Char = new int[10];
        Skin_Ball = new int[10];
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// On the first run sound and effects are on, and skin 0 of each kind is owned and equipped.
    /// </summary>
    public void GameLoad()
    {
        GamePoint = PlayerPrefs.GetInt("GamePoint", 0);
        Option_Sound = PlayerPrefs.GetInt("Option_Sound", 1);
        Option_Eff = PlayerPrefs.GetInt("Option_Eff", 1);
        GameBackSkin = PlayerPrefs.GetInt("GameBackSkin", 0);
        GameCharSkin = PlayerPrefs.GetInt("GameCharSkin", 0);
        GameBallSkin = PlayerPrefs.GetInt("GameBallSkin", 0);
        SoloPlayCount = PlayerPrefs.GetInt("SoloPlayCount", 0);
        SoloPlayWinCount = PlayerPrefs.GetInt("SoloPlayWinCount", 0);
        SoloPlayGoalCount = PlayerPrefs.GetInt("SoloPlayGoalCount", 0);
        NoAdsData = PlayerPrefs.GetInt("NoAdsData", 0);
        AllStage = PlayerPrefs.GetInt("AllStage", 0);
        AllPlayer = PlayerPrefs.GetInt("AllPlayer", 0);
        AllBall = PlayerPrefs.GetInt("AllBall", 0);
        for (int i = 0; i < 10; i++)
        {
            int owned = i == 0 ? 1 : 0;
            Skin_Back[i] = PlayerPrefs.GetInt("Skin_Back" + i, owned);
            Skin_Char[i] = PlayerPrefs.GetInt("Skin_Char" + i, owned);
            Skin_Ball[i] = PlayerPrefs.GetInt("Skin_Ball" + i, owned);
            TempSaveFile[i] = PlayerPrefs.GetInt("TempSaveFile" + i, 0);
        }
    }

    public void Save()
    {
        PlayerPrefs.SetInt("GamePoint", GamePoint);
        PlayerPrefs.SetInt("Option_Sound", Option_Sound);
        PlayerPrefs.SetInt("Option_Eff", Option_Eff);
        PlayerPrefs.SetInt("GameBackSkin", GameBackSkin);
        PlayerPrefs.SetInt("GameCharSkin", GameCharSkin);
        PlayerPrefs.SetInt("GameBallSkin", GameBallSkin);
        PlayerPrefs.SetInt("SoloPlayCount", SoloPlayCount);
        PlayerPrefs.SetInt("SoloPlayWinCount", SoloPlayWinCount);
        PlayerPrefs.SetInt("SoloPlayGoalCount", SoloPlayGoalCount);
        PlayerPrefs.SetInt("NoAdsData", NoAdsData);
        PlayerPrefs.SetInt("AllStage", AllStage);
        PlayerPrefs.SetInt("AllPlayer", AllPlayer);
        PlayerPrefs.SetInt("AllBall", AllBall);
        for (int i = 0; i < 10; i++)
        {
            PlayerPrefs.SetInt("Skin_Back" + i, Skin_Back[i]);
            PlayerPrefs.SetInt("Skin_Char" + i, Skin_Char[i]);
            PlayerPrefs.SetInt("Skin_Ball" + i, Skin_Ball[i]);
            PlayerPrefs.SetInt("TempSaveFile" + i, TempSaveFile[i]);
        }
        PlayerPrefs.Save();
    }

    public void ResetScore()
    {
        score1 = 0;
        score2 = 0;
    }

    /// <summary>
    /// Plays Sound/name once, only while the sound option is on.
    /// </summary>
    public void OneSoundPlay(string name)
    {
        if (Option_Sound == 1)
        {
            audioSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + name));
        }
    }
}
