/*
 * Walks the menus by tapping named buttons and checks the scene index that loads, the mode and
 * level in GameInfo, the ad lines printed, the skins drawn on the table, and pause, resume,
 * restart and quit.
 */
using UnityEngine;
using Xunit;

public class GameScreenTests
{
    [Fact]
    public void TitleLeadsToLevelSelectAndTwoPlayerGame()
    {
        Game.Start();
        Game.Run("tap OneClick_CloseBannerEnd", "tap GoOnePlayer");
        // These tests see scene 2 for level select, 1 after BackToTitle or escape there, 3 for a
        // one-player game and 4 for two players.
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1, Game.Info.NowMode);
        Game.Run("tap BackToTitle");
        Assert.Equal(1, Application.loadedLevel);
        Game.Run("tap GoOnePlayer", "key escape");
        Assert.Equal(1, Application.loadedLevel);
        string output = Game.Run("tap GoTwoPlayer");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(2, Game.Info.NowMode);
        Assert.Contains("[ad] banner hidden", output);
        Assert.True(Game.Shown("Player2") && !Game.Shown("AIPlayer"));
    }

    [Fact]
    public void LevelsOpenTheGameWithTheInterstitialCounter()
    {
        Game.Start();
        string[] levels = { "StartEasyGame", "StartMediumGame", "StartHardGame", "StartEasyGame", "StartEasyGame", "StartEasyGame" };
        // TempSaveFile[0] after each entry counts 1 to 4 and then drops to 0. The interstitial
        // prints only on the second entry, when the counter reaches 2.
        int[] counter = { 1, 2, 3, 4, 0, 1 };
        for (int i = 0; i < levels.Length; i++)
        {
            string output = Game.Run("tap GoOnePlayer", "tap " + levels[i]);
            Assert.Equal(3, Application.loadedLevel);
            // Easy, medium and hard set Level to 1, 2 and 3.
            Assert.Equal(i < 3 ? i + 1 : 1, Game.Info.Level);
            Assert.Equal(counter[i], Game.Info.TempSaveFile[0]);
            Assert.Equal(i == 1, output.Contains("[ad] interstitial shown"));
            Assert.Contains("[ad] banner hidden", output);
            Game.Run("tap pauseButton", "tap quitOnPauseButton");
        }

        // With no-ads owned, the counter stays at 1 and no interstitial prints.
        Game.Info.NoAdsData = 1;
        Game.Info.TempSaveFile[0] = 1;
        Assert.DoesNotContain("interstitial", Game.Run("tap GoOnePlayer", "tap StartEasyGame"));
        Assert.Equal(1, Game.Info.TempSaveFile[0]);
    }

    [Fact]
    public void TableShowsTheEquippedSkins()
    {
        Game.Start();
        Game.Info.GameBackSkin = 9;
        Game.Info.GameCharSkin = 2;
        Game.Info.GameBallSkin = 3;
        Game.Info.Save();
        // The skin choices are saved and the engine restarts on the kept file, so the table must
        // draw them from the prefs.
        Game.Start(true);
        Game.Run("tap OneClick_CloseBannerEnd", "tap GoTwoPlayer");
        // Sprite names are their load paths, and the folder is the skin index plus one: back skin
        // 9 gives Skin/10, char 2 gives Skin/3 and ball 3 gives Skin/4.
        Assert.Equal("Skin/10/Background/NormalBG", Game.Get<SpriteRenderer>("Playground").sprite.name);
        Assert.Equal("Skin/3/Player/Mallet2_shadow", Game.Get<SpriteRenderer>("Player2_Shadow").sprite.name);
        Assert.Equal("Skin/4/Player/Puck", Game.Get<SpriteRenderer>("Puck").sprite.name);
        Assert.Equal("Skin/4/Background/NormalBG_Light", Game.Get<SpriteRenderer>("Puck_Shadow").sprite.name);
        Assert.True(Game.Shown("Effect_Dust") && Game.Shown("Effect_Smoke_3"));

        Game.Info.GameBackSkin = 1;
        Game.Info.GameBallSkin = 4;
        Game.Info.Save();
        // Leaving and entering again redraws the table from the newly saved skins. With ball skin
        // 4 the smoke is white and there is no puck shadow or dust.
        Game.Run("tap pauseButton", "tap quitOnPauseButton", "tap GoTwoPlayer");
        Assert.Equal(Color.white, Game.Get<ParticleSystem>("Effect_Smoke").startColor);
        Assert.False(Game.Shown("Puck_Shadow") || Game.Shown("Effect_Dust"));
    }

    [Fact]
    public void PauseResumeQuitAndRetry()
    {
        Game.Start();
        Game.Run("tap OneClick_CloseBannerEnd", "tap GoOnePlayer", "tap StartEasyGame");
        Assert.False(Game.Shown("PausePanel") || Game.Shown("GameOverPanel"));
        Game.Run("tap pauseButton");
        Assert.True(Game.Shown("PausePanel"));
        // Pausing sets timeScale to 0, so five waited frames leave Time.time where it was.
        Assert.Equal(0, Time.timeScale);
        float time = Time.time;
        Game.Run("wait 5");
        Assert.Equal(time, Time.time);
        Game.Run("tap resumeButton");
        Assert.False(Game.Shown("PausePanel"));
        Assert.Equal(1, Time.timeScale);
        Game.Run("key escape");
        Assert.True(Game.Shown("PausePanel"));
        // Escape toggles the pause panel, and the pause command while already paused keeps it
        // shown.
        Game.Run("key escape", "pause");
        Assert.True(Game.Shown("PausePanel"));
        Game.Run("tap resumeButton");
        // The split gives three pieces, so these four commands print the marker exactly twice.
        Assert.Equal(3, Game.Run("pause", "pause", "tap resumeButton", "pause").Split("/ Resume /").Length);

        Game.Info.score1 = 3;
        Game.Info.score2 = 4;
        Game.Run("tap restartButton");
        // Restart zeroes both scores, moves the interstitial counter to 2 and stays in scene 3 at
        // full time scale.
        Assert.Equal(new[] { 0, 0, 2, 3 }, new[] { Game.Info.score1, Game.Info.score2, Game.Info.TempSaveFile[0], Application.loadedLevel });
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.Shown("PausePanel"));
        Game.Info.score1 = 2;
        Game.Run("tap pauseButton", "tap quitOnPauseButton");
        // Quitting from pause zeroes the scores, restores timeScale 1 and returns to scene 1.
        Assert.Equal(new[] { 0, 0, 1, 1 }, new[] { Game.Info.score1, Game.Info.score2, (int)Time.timeScale, Application.loadedLevel });
    }
}
