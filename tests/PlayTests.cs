/*
 * Plays on the table through touch commands given in world units. The tests check where the
 * mallets, the puck and the computer end up, the wall and hit effects, goals with their sequence
 * and Play Games reports, and game over with its points. Play starts a fresh engine, closes the
 * banner and enters two-player or the named level.
 */
using System.Collections.Generic;
using System.Globalization;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class PlayTests
{
    // A touch at a world point of the table: the camera shows 5.625 x 10 units on 720 x 1280 pixels.
    static string Touch(string phase, int finger, float x, float y)
    {
        // At orthographic size 5 the 1280-pixel height covers 10 units, so one unit is 128 pixels
        // and pixel (360, 640) is the centre. For example, world (1, -1) becomes pixel (488, 512).
        return string.Format(CultureInfo.InvariantCulture, "touch {0} {1} {2} {3}", phase, finger, 360 + 128 * x, 640 + 128 * y);
    }

    static string[] Drag(int finger, float x0, float y0, float x1, float y1, int steps)
    {
        List<string> commands = new List<string> { Touch("began", finger, x0, y0) };
        // The moves split the path into equal steps. Two steps from y -1 to 0 give moves at -0.5
        // and 0, then the end.
        for (int i = 1; i <= steps; i++)
            commands.Add(Touch("moved", finger, x0 + (x1 - x0) * i / steps, y0 + (y1 - y0) * i / steps));
        commands.Add(Touch("ended", finger, x1, y1));
        return commands.ToArray();
    }

    static void Play(string mode)
    {
        Game.Start();
        Game.Run("tap OneClick_CloseBannerEnd");
        Game.Run(mode == "2P" ? new[] { "tap GoTwoPlayer" } : new[] { "tap GoOnePlayer", "tap " + mode });
    }

    static Vector3 At(string name) { return Program.Find(name).transform.position; }

    static void At(string name, float x, float y)
    {
        Assert.Equal(x, At(name).x, 2);
        Assert.Equal(y, At(name).y, 2);
    }

    [Fact]
    public void MalletsFollowOnlyTheirOwnFingerInsideTheTable()
    {
        Play("2P");
        // A drag that starts at (1, -1), away from the mallet, leaves Player1 at its start (0,
        // -3.5).
        Game.Run(Drag(1, 1, -1, 1, 0, 2));
        At("Player1", 0, -3.5f);
        // Each mallet follows only the finger that began on it, and finger 3, which never began,
        // moves nothing.
        Game.Run(Touch("began", 1, 0.2f, -3.4f), Touch("began", 2, 0, 3.5f), Touch("moved", 1, 1, -3), Touch("moved", 2, -1, 3), Touch("moved", 3, 0, 0), "wait 1");
        At("Player1", 1, -3);
        At("Player2", -1, 3);
        // Moves to points outside the table leave the mallet at (1, -3).
        Game.Run(Touch("moved", 1, 2.7f, -3), Touch("moved", 1, 1.5f, -4.9f), "wait 1");
        At("Player1", 1, -3);
        // After its touch ends, that finger's moves no longer drag the mallet.
        Game.Run(Touch("ended", 1, 1, -3), Touch("moved", 1, 0, -3), "wait 1");
        At("Player1", 1, -3);
        Rigidbody2D puck = Program.Find("Puck").GetComponent<Rigidbody2D>();
        puck.transform.position = new Vector3(1, -1, 0);
        puck.velocity = new Vector2(0, -10);
        Game.Run("wait 60");
        Assert.True(puck.velocity.y > 0);
        At("Player1", 1, -3);

        Game.Run(Touch("began", 1, 1, -3), Touch("moved", 1, 1, -2), "wait 1");
        Program.Find("Player1").GetComponent<PlayerController>().Reset();
        // After Reset the mallet is back at (0, -3.5), and a further move of the same finger
        // leaves it there.
        Game.Run(Touch("moved", 1, 1, -1), "wait 1");
        At("Player1", 0, -3.5f);

        // Once isGameOver is set, a drag from the mallet's own spot moves nothing.
        Game.Info.isGameOver = true;
        Game.Run(Drag(1, 0, -3.5f, 0, -2, 2));
        At("Player1", 0, -3.5f);
    }

    [Fact]
    public void ComputerAttacksAfterItsCooldownThenDefends()
    {
        Play("StartEasyGame");
        AIPlayer ai = Object.FindObjectOfType<AIPlayer>();
        // The computer attacks after 30 frames while still at y 3.5. It has come below 3 forty
        // frames later, and after 30 more the attack is over, the puck is heading down and the
        // mallet is moving back up.
        Game.Run("wait 30");
        Assert.True(ai.isAttack);
        Assert.Equal(3.5f, At("AIPlayer").y, 2);
        Game.Run("wait 40");
        Assert.True(At("AIPlayer").y < 3f);
        Game.Run("wait 30");
        Assert.False(ai.isAttack);
        Assert.True(ai.lastHit < 0.5f);
        Assert.True(Program.Find("Puck").GetComponent<Rigidbody2D>().velocity.y < -1f);
        Rigidbody2D body = ai.GetComponent<Rigidbody2D>();
        Assert.True(body.velocity.y > 0);
        ai.transform.position = new Vector3(1, 3.5f, 0);
        Game.Run("wait 1");
        float easy = body.velocity.x;
        Game.Info.Level = 3;
        ai.transform.position = new Vector3(1, 3.5f, 0);
        Game.Run("wait 2");
        // From (1, 3.5) the easy computer moves left at -2, and level 3 gives three times that,
        // -6.
        Assert.Equal(-2f, easy, 1);
        Assert.Equal(3 * easy, body.velocity.x, 1);
        ai.Reset();
        At("AIPlayer", 0, 3.5f);
        Assert.Equal(Vector2.zero, body.velocity);
    }

    [Fact]
    public void PuckDarkensTheWallsItHitsAndIsPushedOffTheEdges()
    {
        foreach (string mode in new[] { "2P", "StartHardGame" })
        {
            Play(mode);
            Transform puck = Program.Find("Puck").transform;
            // Sent right at 10 from (2, -1), the puck hits the right bottom wall within five
            // frames. That brings the sound, both wall effects, the wall's Render at half grey and
            // the puck bouncing back faster than -9.
            puck.position = new Vector3(2, -1, 0);
            puck.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
            string output = Game.Run("wait 5");
            Assert.Contains("[sound] Sound/hitPuck", output);
            Assert.True(Game.Shown("Eff_HitWall(Clone)") && Game.Shown("Eff_HitWall_circle(Clone)"));
            Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Program.Find("RightBottomWall").transform.FindChild("Render").GetComponent<SpriteRenderer>().color);
            Assert.True(puck.GetComponent<Rigidbody2D>().velocity.x < -9f);
            // Six frames later the wall is white again.
            Game.Run("wait 6");
            Assert.Equal(Color.white, Program.Find("RightBottomWall").transform.FindChild("Render").GetComponent<SpriteRenderer>().color);
        }

        Play("2P");
        // A ten-step drag from the mallet's start up to y -0.2 strikes the puck.
        string hit = Game.Run(Drag(1, 0, -3.5f, 0, -0.2f, 10));
        Assert.Contains("[sound] Sound/hitPuck", hit);
        Assert.True(Game.Shown("Eff_hit(Clone)"));
        Rigidbody2D body = Program.Find("Puck").GetComponent<Rigidbody2D>();
        body.velocity = Vector2.zero;
        // Within three frames, a still puck in the bottom-right corner is pushed toward the
        // centre.
        body.transform.position = new Vector3(2.2f, -4.3f, 0);
        Game.Run("wait 3");
        Assert.True(body.velocity.x < 0 && body.velocity.y > 0);
    }

    [Fact]
    public void GoalsScoreRunTheSequenceAndPlaceThePuckAgain()
    {
        Play("2P");
        // Player2 is dragged aside to (2, 3.5) so that Player1's straight shot up the middle
        // scores.
        Game.Run(Drag(2, 0, 3.5f, 2, 3.5f, 4));
        Game.Run(Drag(1, 0, -3.5f, 0, 0.2f, 12));
        Game.Run("wait 30");
        Assert.Equal(new[] { 1, 0 }, new[] { Game.Info.score1, Game.Info.score2 });
        Assert.Equal("1", Game.Text("score1"));
        NormalPuck puck = Object.FindObjectOfType<NormalPuck>();
        Assert.True(puck.Goal_St == 5 && Game.Shown("Eff_Goal(Clone)") && Game.Shown("GoalText(Clone)"));
        Game.Run("wait 80");
        Assert.Equal(0, puck.Goal_St);
        // Eighty frames later the sequence is over and the puck rests at (0, 2), on Player2's
        // half.
        At("Puck", 0, 2);
        Assert.Equal(Vector2.zero, puck.GetComponent<Rigidbody2D>().velocity);

        Game.Info.score2 = 4;
        puck.Goal_St = 3;
        // Called directly, Goal_St 3 ends at 0 with the puck at (0, 2), while Goal_St 20 places it
        // at (0, -2). At score2 4 there is no game over.
        puck.GoalEffEndLogic();
        Assert.Equal(0, puck.Goal_St);
        At("Puck", 0, 2);
        puck.Goal_St = 20;
        puck.GoalEffEndLogic();
        At("Puck", 0, -2);
        Assert.True(Game.Info.score2 == 4 && !Game.Shown("GameOverPanel"));

        Play("StartEasyGame");
        // With 9 solo goals saved, this goal makes 10, so the goal leaderboard gets 10 and the
        // 10-goal achievement is reported but not the 50-goal one.
        Game.Info.SoloPlayGoalCount = 9;
        Game.Run(Drag(1, 0, -3.5f, 0.75f, 0.25f, 12));
        Game.Run("wait 150");
        PlayGamesPlatform play = (PlayGamesPlatform)Social.Active;
        Assert.Equal(1, Game.Info.score1);
        Assert.Equal(10, play.scores["YOUR_LEADERBOARD_ID_GET_GOAL"]);
        Assert.True(play.achievements.ContainsKey("YOUR_ACHIEVEMENT_ID_GET_GOAL_10"));
        Assert.False(play.achievements.ContainsKey("YOUR_ACHIEVEMENT_ID_GET_GOAL_50"));
    }

    [Fact]
    public void GameOverAtFiveShowsTheResultAndPaysPoints()
    {
        Play("StartEasyGame");
        // At 4 goals the shot makes 5 and wins the easy game, which pays 250 on a fresh total of
        // 0.
        Game.Info.score1 = 4;
        Game.Info.SoloPlayWinCount = 4;
        Game.Run(Drag(1, 0, -3.5f, 0.75f, 0.25f, 12));
        Game.Run("wait 150");
        Assert.True(Game.Shown("GameOverPanel") && Game.Shown("winner1") && Game.Shown("loser2") && !Game.Shown("winner2"));
        Assert.Equal("GET POINT : 250", Game.Text("GetPointText"));
        Assert.Equal("MY POINT : 250", Game.Text("NowPointText"));
        // Back, twice, on the result does not start the play again behind it.
        Game.Run("key escape", "key escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Game.Info.isGameOver);
        PlayGamesPlatform play = (PlayGamesPlatform)Social.Active;
        // The win count goes from 4 to 5 and is reported, and the play leaderboard gets 1.
        Assert.Equal(5, play.scores["LEADERBOARD_WIN_ID"]);
        Assert.Equal(1, play.scores["LEADERBOARD_PLAY_ID"]);
        Assert.True(play.achievements.ContainsKey("ACHIEVEMENT_WIN_5_ID") && !play.achievements.ContainsKey("ACHIEVEMENT_WIN_10_ID"));
        Game.Run("tap retryButton");
        Assert.Equal(new[] { 0, 0, 1 }, new[] { Game.Info.score1, Game.Info.score2, (int)Time.timeScale });
        Assert.False(Game.Shown("GameOverPanel"));

        // The idle player's mallet stays where it starts: the computer's shots off its line hit it
        // three times before one goes in.
        Game.Info.score2 = 4;
        Program.Find("Puck").transform.position = new Vector3(0.2f, 1, 0);
        // Within 480 frames the computer scores its fifth goal, and the loss pays 50.
        Game.Run("wait 480");
        Assert.True(Game.Shown("winner2") && Game.Shown("loser1"));
        At("Player1", 0, -3.5f);
        Assert.Equal("GET POINT : 50", Game.Text("GetPointText"));
        Game.Run("tap quitOnGameOverButton", "tap GoOnePlayer", "tap StartHardGame");
        Object.FindObjectOfType<GameUI>().P1Win();
        Assert.Equal("GET POINT : 350", Game.Text("GetPointText"));
        Game.Run("tap quitOnGameOverButton", "tap GoOnePlayer", "tap StartMediumGame");
        Object.FindObjectOfType<GameUI>().P1Win();
        // The points add up: 250 + 50 + 350 for hard makes 650, so the medium win pays 300 to
        // reach 950.
        Assert.Equal("MY POINT : 950", Game.Text("NowPointText"));

        Game.Start(true);
        // The kept save holds 950 points and 7 wins (5, then hard and medium). MyPoint pads the
        // points to five digits.
        Assert.Equal(new[] { 950, 7, 4 }, new[] { Game.Info.GamePoint, Game.Info.SoloPlayWinCount, Game.Info.SoloPlayCount });
        Assert.Equal("00950", Game.Text("MyPoint"));
    }
}
