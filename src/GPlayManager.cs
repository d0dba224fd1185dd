/*
 * Wraps Unity's Social API with Google Play Games as its backend, and the object is kept alive
 * across scene loads. InitializeGPGS must run before the other calls so that Social.Active is the
 * Play Games platform, which LogoutGPGS casts to. LoginGPGS starts an asynchronous sign-in whose
 * result reaches bLogin through LoginCallBackGPGS. The profile getters return null while signed
 * out, and the achievement and leaderboard methods report or show data through the active
 * platform.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GPlayManager : Single<GPlayManager>
{
    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    // To know if we're authenticated
    public bool bLogin { get; set; }

    public void InitializeGPGS()
    {
        // Reset here so that bLogin only turns true after a later sign-in callback.
        bLogin = false;
        // Activate the Play Games platform. This will make it the default
        // implementation of Social.Active
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                                                   .RequireGooglePlus()
                                                   .Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

    }

    public void LoginGPGS()
    {
        // When the user is already signed in, no callback runs, so bLogin keeps its current value.
        if (!Social.localUser.authenticated)
        {
            // authenticate user:
            Social.localUser.Authenticate(LoginCallBackGPGS);
        }
    }

    private static System.Action<bool> ln;
    public void LoginCallBackGPGS(bool result)
    {
        bLogin = result;
    }

    public void LogoutGPGS()
    {
        if (Social.localUser.authenticated)
        {
            // sign out user:
            ((PlayGamesPlatform)Social.Active).SignOut();
            bLogin = false;
        }
    }

    // Get the image of the logged in Google user
    public Texture2D GetImageGPGS()
    {
        if (Social.localUser.authenticated)
        {
            return Social.localUser.image;
        }

        return null;
    }

    public string GetNameGPGS()
    {
        if (Social.localUser.authenticated)
        {
            return Social.localUser.userName;
        }
        return null;
    }

    public void _ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }

    public void _AddAchievements(string Id)
    {
        // A progress of 100.0 reports the achievement as fully completed.
        Social.ReportProgress(Id, 100.0, (bool success) => {
            Debug.Log("_AddAchievements success");
        });
    }

    public void _ScoreLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public void _AddLeaderboardData(string Id, long value)
    {
        Social.ReportScore(value, Id, (bool success) =>
        {
            Debug.Log("_AddLeaderboardData success : " + value);
        });
    }
}
