using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Logo scene, the game's start: brings up analytics, Play Games sign-in and ads, then opens the
/// title.
/// </summary>
public class LogoUI : MonoBehaviour
{
    void Start()
    {
        Single<AnalyticsManager>.ins.Init();
        Single<GPlayManager>.ins.InitializeGPGS();
        Single<GPlayManager>.ins.LoginGPGS();
        Single<AdMobManager>.ins.InitAds();
        SceneManager.LoadScene(Constants.TITLE_SCENE);
    }
}
