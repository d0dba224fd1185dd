/*
 * Spawns effect prefabs on the two-player table and counts the frames each lives, then checks the
 * title light's drift and pulse and that CharAlpaAni sets its sprites' alpha from AlpaValue.
 */
using UnityEngine;
using Xunit;

public class EffectTests
{
    static GameObject Spawn(string prefab)
    {
        return (GameObject)Object.Instantiate(Resources.Load(prefab));
    }

    /// <summary>
    /// Steps one frame at a time until the object compares equal to null, as a destroyed Unity
    /// object does. The cap of 1000 makes an effect that never goes return 1000 instead of hanging
    /// the test.
    /// </summary>
    static int FramesUntilGone(GameObject go)
    {
        int frames = 0;
        while (go != null && frames < 1000)
        {
            Game.Run("wait 1");
            frames++;
        }
        return frames;
    }

    [Fact]
    public void EffectsGrowAndGo()
    {
        Game.Start();
        Game.Run("tap OneClick_CloseBannerEnd", "tap GoTwoPlayer");
        Assert.Equal(31, FramesUntilGone(Spawn("Prefabs/Effect/Eff_HitWall")));
        Assert.Equal(61, FramesUntilGone(Spawn("Prefabs/Effect/Eff_HitWall_circle")));

        GameObject goal = Spawn("Prefabs/Effect/Eff_Goal");
        Game.Run("wait 2");
        // Two frames after spawning, the goal effect has grown to a scale of 0.9, and 42 more
        // frames remove it.
        Assert.Equal(0.9f, goal.transform.localScale.x, 3);
        Assert.Equal(42, FramesUntilGone(goal));

        // Spawning the effects leaves the table's own scale untouched.
        Assert.Equal(Vector3.one, Program.Find("Playground").transform.localScale);
    }

    [Fact]
    public void TitleAndLogoVisuals()
    {
        Game.Start();
        Transform light = Program.Find("TitleLight").transform;
        // Right after Start the light already sits 0.3 right of -500, and each frame adds 0.3,
        // giving -499.4 after one wait.
        Assert.Equal(-500f + 0.3f, light.localPosition.x, 3);
        Assert.Equal(1.005f, light.localScale.x, 3);
        Game.Run("wait 1");
        Assert.Equal(-500f + 0.6f, light.localPosition.x, 3);
        float least = 1, most = 1;
        for (int frame = 0; frame < 400; frame++)
        {
            Game.Run("wait 1");
            least = System.Math.Min(least, light.localScale.x);
            most = System.Math.Max(most, light.localScale.x);
        }
        // Over 400 frames the light's scale swings between about 0.5 and 1.5.
        Assert.InRange(least, 0.49f, 0.5f);
        Assert.InRange(most, 1.5f, 1.51f);
        Assert.Equal(0.78125f, Program.Find("Background").transform.localScale.y, 4);

        GameObject logo = new GameObject("Logo");
        CharAlpaAni alpha = logo.AddComponent<CharAlpaAni>();
        alpha.ChildSPR = new[] { logo.AddComponent<SpriteRenderer>() };
        Game.Run("wait 1");
        // A new CharAlpaAni leaves its sprites white, and an AlpaValue of 0.25 shows in their
        // alpha on the next frame.
        Assert.Equal(Color.white, alpha.ChildSPR[0].color);
        alpha.AlpaValue = 0.25f;
        Game.Run("wait 1");
        Assert.Equal(new Color(1, 1, 1, 0.25f), alpha.ChildSPR[0].color);
    }
}
