/*
 * Checks saved game state: a fresh start gives default options and only the first skin of each
 * kind owned, and values written with Save come back after a restart and drive the title screen.
 * The tests expect Game.Start() to give defaults and Game.Start(true) to reload what Save wrote,
 * so Save must come before the restart. A singleton component is also checked across a scene
 * change.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void FirstRunHasSoundEffectsAndTheFirstSkins()
    {
        Game.Start();
        GameInfo info = Game.Info;
        Assert.Equal(new[] { 1, 1, 0, 0, 0, 0 }, new[] { info.Option_Sound, info.Option_Eff, info.GamePoint, info.GameBackSkin, info.GameCharSkin, info.GameBallSkin });
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, info.Skin_Back);
        // A first element of 1 and a sum of 1 together mean only the first character skin and the
        // first ball skin are owned.
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { info.Skin_Char[0], info.Skin_Char.Sum(), info.Skin_Ball[0], info.Skin_Ball.Sum() });
    }

    [Fact]
    public void SaveIsThereAfterRestart()
    {
        Game.Start();
        GameInfo info = Game.Info;
        info.GamePoint = 4321;
        info.Option_Sound = 0;
        info.Option_Eff = 0;
        info.Skin_Char[3] = 1;
        info.GameCharSkin = 3;
        info.SoloPlayCount = 7;
        info.SoloPlayWinCount = 4;
        info.SoloPlayGoalCount = 22;
        info.TempSaveFile[0] = 3;
        info.Save();

        Game.Start(true);
        info = Game.Info;
        Assert.Equal(new[] { 4321, 0, 0, 1, 3, 7, 4, 22, 3 }, new[] { info.GamePoint, info.Option_Sound, info.Option_Eff, info.Skin_Char[3], info.GameCharSkin,
            info.SoloPlayCount, info.SoloPlayWinCount, info.SoloPlayGoalCount, info.TempSaveFile[0] });
        // MyPoint pads the points to five digits, so 4321 reads 04321.
        Assert.Equal("04321", Game.Text("MyPoint"));
        Assert.True(Game.Shown("soundOff") && Game.Shown("Eff_Off"));
    }
}

class Kept : Singleton<Kept>
{
    public static int initialized;
    protected override void Initialize() { initialized++; }
}

public class SingletonTests
{
    [Fact]
    public void FirstInstanceIsKeptAndLaterCopiesDestroyed()
    {
        Game.Start();
        Kept.initialized = 0;
        Kept first = new GameObject("First").AddComponent<Kept>();
        // The first instance must survive the load of the one-player scene.
        Game.Run("tap GoOnePlayer", "wait 1");
        Kept copy = new GameObject("Copy").AddComponent<Kept>();
        // The wait lets the copy find the kept instance and be destroyed; a destroyed component
        // compares equal to null in Unity.
        Game.Run("wait 1");
        Assert.True(first != null);
        Assert.True(copy == null);
        Assert.Same(first, Kept.GetInstance());
        Assert.Equal(1, Kept.initialized);
    }
}
