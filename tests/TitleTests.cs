/*
 * Exercises the title screen through taps, key presses and waits, checking the log text that
 * Game.Output and Game.Run return. It covers startup services and the banner, the sound and effect
 * toggles and how they persist, the exit popup and outbound links, the Play Games buttons and
 * sign-in, and the rewarded video with its payout, delayed point display and cooldown.
 * Game.Start(true) after Save or a change checks what the next launch restores.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
    [Fact]
    public void StartOpensTheTitleWithTheSaveAndTheBanners()
    {
        Game.Start();
        Game.Info.GamePoint = 750;
        Game.Info.Option_Eff = 0;
        Game.Info.Save();
        string output = Game.Output(() => Game.Start(true));
        Assert.Contains("[analytics] session", output);
        Assert.Contains("[play games] signed in as Player", output);
        Assert.Contains("[ad] Unity Ads initialised", output);
        // The text just before the last Show_Banner marker must be the banner-shown line.
        Assert.EndsWith("[ad] banner shown", output.Substring(0, output.LastIndexOf("\n----- Show_Banner")));
        Assert.Equal("00750", Game.Text("MyPoint"));
        Assert.True(Game.Shown("soundOn") && !Game.Shown("soundOff") && Game.Shown("Eff_Off") && !Game.Shown("Eff_On"));
        Assert.True(Game.Shown("CloseBanner"));

        // Escape first closes the banner instead of opening the exit popup.
        Assert.Contains("[sound] Sound/GlowPingPong", Game.Run("key escape"));
        Assert.False(Game.Shown("CloseBanner") || Game.Shown("EndGameShowObj"));
        // Going to a game and back to the title does not bring the banner back.
        output = Game.Run("tap GoOnePlayer", "tap BackToTitle", "wait 1");
        Assert.False(Game.Shown("CloseBanner"));
        Assert.Contains("[sound] Sound/GlowPingPong", output);
    }

    [Fact]
    public void SoundAndEffectOptionsAreSavedAndFollowed()
    {
        Game.Start();
        Game.Run("tap OneClick_CloseBannerEnd");
        // Tapping soundOn switches sound off, so neither this tap nor the next one plays anything.
        Assert.DoesNotContain("[sound]", Game.Run("tap soundOn", "tap GoOnePlayer"));
        Game.Run("tap BackToTitle", "tap soundOff");
        // Sound is back on, so the tap that switches effects off still clicks.
        Assert.Contains("[sound] Sound/buttonClick", Game.Run("tap Eff_On"));
        Assert.Equal(0, Game.Info.Option_Eff);
        Game.Run("tap GoTwoPlayer", "wait 1");
        // With effects off, the two-player scene hides EffBox while button clicks still play.
        Assert.False(Game.Shown("EffBox"));
        Assert.Contains("[sound] Sound/buttonClick", Game.Run("tap pauseButton"));

        // Both choices return from the save; tapping the shown icons then flips each one again.
        Game.Start(true);
        Assert.True(Game.Shown("soundOn") && Game.Shown("Eff_Off"));
        Game.Run("tap OneClick_CloseBannerEnd", "tap Eff_Off", "tap soundOn", "tap GoTwoPlayer", "wait 1");
        Assert.True(Game.Shown("EffBox"));
        Assert.DoesNotContain("[sound]", Game.Run("tap pauseButton"));
    }

    [Fact]
    public void ExitPopupAndLinks()
    {
        Game.Start();
        Game.Run("tap OneClick_CloseBannerEnd", "key escape");
        Assert.True(Game.Shown("EndGameShowObj"));
        Game.Run("key escape");
        Assert.False(Game.Shown("EndGameShowObj"));
        Game.Run("tap ExitGame");
        Assert.True(Game.Shown("EndGameShowObj"));
        Game.Run("tap ExitGame_Out");
        Assert.False(Game.Shown("EndGameShowObj"));

        string output = Game.Run("tap OnClick_MoreGames", "tap UrlButton", "tap ExitGame", "tap ExitWebViewClick");
        // Ordinal comparison matches the non-ASCII event name code unit by code unit; each link
        // logs an analytics event and then an open-url line.
        Assert.Contains("[analytics] event 게임메뉴 / 버튼 클릭 / 기타게임 / 0\n", output, System.StringComparison.Ordinal);
        Assert.Contains("[open url] https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID", output);
        Assert.Contains("[analytics] event UrlButton / OnClick / NoData / 0", output);
        Assert.Contains("[open url] https://play.google.com/store/apps/dev?id=DEVELOPER_ID", output);
        Assert.Contains("[analytics] event 종료 / 배너 클릭 / 종료 배너 / 0\n", output, System.StringComparison.Ordinal);
        Assert.Contains("[open url] https://play.google.com/store/apps/details?id=com.prinevik.glowbricks", output);
        // No link button quits; only ExitGame_Ok sets Engine.quit.
        Assert.False(Engine.quit);
        Game.Run("tap ExitGame_Ok");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PlayGamesButtons()
    {
        Game.Start();
        // One score and one achievement are recorded directly, so the buttons have data to list.
        Single<GPlayManager>.ins._AddLeaderboardData("LEADERBOARD_WIN_ID", 3);
        Single<GPlayManager>.ins._AddAchievements("ACHIEVEMENT_WIN_5_ID");
        string output = Game.Run("tap OneClick_CloseBannerEnd", "tap OnClick_Leaderboard", "tap OnClick_Achievements");
        Assert.Contains("[play games] leaderboards:\n  LEADERBOARD_WIN_ID 3\n", output);
        Assert.Contains("[play games] achievements:\n  ACHIEVEMENT_WIN_5_ID 100%\n", output);
        // TestGoogle leaves both the social user and bLogin signed out, and TestGoogle2 sets
        // bLogin again.
        Game.Run("tap TestGoogle");
        Assert.False(Social.localUser.authenticated);
        Assert.False(Single<GPlayManager>.ins.bLogin);
        Game.Run("tap TestGoogle2");
        Assert.True(Single<GPlayManager>.ins.bLogin);
    }

    [Fact]
    public void RewardedVideoPaysThenCoolsDown()
    {
        Game.Start();
        Game.Run("tap OneClick_CloseBannerEnd", "tap RewardBut", "wait 1");
        // The 750 points are credited within a second, before the display catches up.
        Assert.Equal(750, Game.Info.GamePoint);
        Assert.True(Game.Shown("RewordText"));
        float y = Program.Find("RewordText").transform.localPosition.y;
        Game.Run("wait 10");
        // Over ten seconds the reward text rises by 30 units.
        Assert.Equal(y + 30, Program.Find("RewordText").transform.localPosition.y);
        Assert.Equal("00000", Game.Text("MyPoint"));
        Game.Run("wait 13");
        // MyPoint stays at 00000 until the reward text finishes and hides, about 24 seconds after
        // the tap.
        Assert.Equal("00750", Game.Text("MyPoint"));
        Assert.False(Game.Shown("RewordText"));
        // The timer reads as hours and minutes: about 24 seconds into a three-hour wait shows
        // 02:59, and a tap during it pays nothing.
        Assert.Equal("02:59", Game.Text("RewardTime"));
        Game.Run("tap RewardBut", "wait 3");
        Assert.Equal(750, Game.Info.GamePoint);

        // 24 + 3 + 10790 = 10817 seconds passes 10800, so the timer shows 00:00, the button turns
        // white and RewardLight changes state within 15 seconds.
        Game.Run("wait 10790");
        Assert.Equal("00:00", Game.Text("RewardTime"));
        Assert.Equal(Color.white, Game.Get<Image>("RewardBut").color);
        bool lit = Game.Shown("RewardLight");
        Game.Run("wait 15");
        Assert.NotEqual(lit, Game.Shown("RewardLight"));

        // The button also pays from the shop, taking 750 to 1500, and the total survives a
        // restart.
        Game.Run("tap OneClick_SkinShop", "tap RewardBut", "wait 25");
        Assert.Equal(1500, Game.Info.GamePoint);
        Assert.Equal("01500", Game.Text("GamePoint"));
        Game.Start(true);
        Assert.Equal("01500", Game.Text("MyPoint"));

        // A failed video gives the button back while the cooldown runs; a tap asks for one video.
        Advertisement.Reset();
        Game.Run("tap RewardBut", "wait 5");
        // Split gives 2 parts only when the failure line appears exactly once.
        Assert.Equal(2, Game.Run("tap RewardBut").Split("rewardedVideo: Failed").Length);
        Game.Run("wait 5", "tap OneClick_SkinShop", "wait 5");
        // Moving to the shop after a failure keeps the button usable there as well.
        Assert.Equal(2, Game.Run("tap RewardBut").Split("rewardedVideo: Failed").Length);
    }
}
