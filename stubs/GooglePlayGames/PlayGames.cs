// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi). A sign-in
// stand-in: Authenticate signs in a local player; scores and achievements are kept in memory while
// signed in, and the two Show calls print what is kept.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder RequireGooglePlus() { return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        internal static PlayGamesPlatform instance;
        private bool signedIn;
        private Texture2D avatar = new Texture2D { name = "avatar" };

        public static bool DebugLogEnabled { get; set; }
        internal Dictionary<string, long> scores = new Dictionary<string, long>();
        internal Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        /// <summary>Makes Play Games the platform behind Social.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = instance ?? (instance = new PlayGamesPlatform());
            return instance;
        }

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get { return signedIn; } }
        public string userName { get { return signedIn ? "Player" : ""; } }
        public Texture2D image { get { return signedIn ? avatar : null; } }

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            Debug.Log("[play games] signed in as " + userName);
            callback(true);
        }

        public void SignOut()
        {
            signedIn = false;
            Debug.Log("[play games] signed out");
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (signedIn)
                scores[board] = score;
            callback(signedIn);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (signedIn)
                achievements[achievementID] = progress;
            callback(signedIn);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("[play games] achievements:");
            foreach (KeyValuePair<string, double> a in achievements)
                Debug.Log("  " + a.Key + " " + a.Value + "%");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("[play games] leaderboards:");
            foreach (KeyValuePair<string, long> s in scores)
                Debug.Log("  " + s.Key + " " + s.Value);
        }
    }
}
