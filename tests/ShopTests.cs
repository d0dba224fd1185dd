/*
 * Drives the skin shop through taps and checks what it shows and sells. OpenShop stores a balance,
 * restarts so the game loads it, then closes the banner and opens the shop; Sprite reads the
 * sprite name at a slash-separated object path. The asserted prices follow the skin number: skin n
 * costs (n-1)*1000, so skin 10 shows 09000 and skin 2 shows 01000.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// The balance goes through Save and a restart, so the shop sees it as loaded from the save.
    /// </summary>
    static void OpenShop(int points)
    {
        Game.Start();
        Game.Info.GamePoint = points;
        Game.Info.Save();
        Game.Start(true);
        Game.Run("tap OneClick_CloseBannerEnd", "tap OneClick_SkinShop");
    }

    static string Sprite(string path)
    {
        // The first segment is looked up by name, and each later one is a direct child of the
        // previous transform.
        Transform t = Program.Find(path.Split('/')[0]).transform;
        foreach (string child in path.Split('/')[1..])
            t = t.FindChild(child);
        return t.GetComponent<Image>().sprite.name;
    }

    [Fact]
    public void BrowsingThePagesWrapsOverTenSkins()
    {
        OpenShop(0);
        Assert.True(Game.Shown("BackSkin") && !Game.Shown("PlaySkin") && !Game.Shown("BallSkin"));
        Assert.Equal("Skin/1/Background/NormalBG", Sprite("BackSkin/Skin"));
        Assert.True(Game.Shown("Equip") && !Game.Shown("Lock") && !Game.Shown("BuyPoint"));
        // Left from the first of ten skins wraps to skin 10, which is locked.
        Game.Run("tap OneClick_LL_Click");
        Assert.Equal("Skin/10/Background/NormalBG", Sprite("BackSkin/Skin"));
        Assert.True(!Game.Shown("Equip") && Game.Shown("Lock") && Game.Shown("BuyPointTitle"));
        Assert.Equal("09000", Game.Text("BuyPoint"));
        // Two right taps go from 10 to 1 to 2.
        Game.Run("tap OneClick_RR_Click", "tap OneClick_RR_Click");
        Assert.Equal("01000", Game.Text("BuyPoint"));

        Game.Run("tap OneClick_CharSkin", "tap OneClick_RR_Click", "tap OneClick_RR_Click");
        Assert.True(Game.Shown("PlaySkin") && !Game.Shown("BackSkin"));
        Assert.Equal("Skin/3/Player/Mallet1", Sprite("PlaySkin/P1/Skin"));
        Assert.Equal("Skin/3/Player/Mallet2_shadow", Sprite("PlaySkin/P2/Image"));
        Assert.Equal("02000", Game.Text("BuyPoint"));

        // Ten right taps over ten skins come back to skin 1, which is owned and so shows Equip.
        Game.Run("tap OneClick_BallSkin");
        for (int i = 0; i < 10; i++)
            Game.Run("tap OneClick_RR_Click");
        Assert.True(Game.Shown("BallSkin") && Game.Shown("Equip"));
        Assert.Equal("Skin/1/Player/Puck", Sprite("BallSkin/Skin"));
        Assert.False(Game.Shown("BallShow"));
        Game.Run("tap OneClick_LL_Click");
        // BallShow is hidden on ball skin 1 and, on skin 10, shows the light background image of
        // skin 10.
        Assert.Equal("Skin/10/Background/NormalBG_Light", Game.Get<Image>("BallShow").sprite.name);
        Game.Run("tap OneClick_BackSkin");
        // Each page keeps its own position, so the background page still shows skin 2 from the
        // earlier taps.
        Assert.Equal("Skin/2/Background/NormalBG", Sprite("BackSkin/Skin"));
    }

    [Fact]
    public void BuyingAndEquippingSkins()
    {
        OpenShop(2500);
        // Three right taps reach character skin 4 at 3000, above the 2500 balance, so only the
        // no-money popup appears.
        Game.Run("tap OneClick_CharSkin", "tap OneClick_RR_Click", "tap OneClick_RR_Click", "tap OneClick_RR_Click", "tap OneClick_OK_Click");
        Assert.True(Game.Shown("BuyPopup") && Game.Shown("PopupNoMoney") && !Game.Shown("Popup"));
        Game.Run("key escape");
        Assert.False(Game.Shown("BuyPopup"));
        // With a popup open, escape only closes it and the shop scene stays loaded.
        Assert.Equal(5, Application.loadedLevel);

        Game.Run("tap OneClick_LL_Click", "tap OneClick_OK_Click");
        Assert.True(Game.Shown("Popup") && !Game.Shown("PopupNoMoney"));
        Assert.Equal("Item Buy Point :\n2000", Program.Find("BuyPopup").transform.FindChild("BuyPoint").GetComponent<Text>().text);
        Game.Run("tap OneClick_BuyItemOk");
        Assert.False(Game.Shown("BuyPopup"));
        // Buying skin 3 takes 2000 from 2500, marks index 2 owned and equips it at once.
        Assert.Equal(new[] { 500, 1, 2 }, new[] { Game.Info.GamePoint, Game.Info.Skin_Char[2], Game.Info.GameCharSkin });
        Assert.Equal("00500", Game.Text("GamePoint"));
        Assert.True(Game.Shown("Equip") && !Game.Shown("Lock"));

        Game.Run("tap OneClick_BackSkin", "tap OneClick_RR_Click", "tap OneClick_OK_Click");
        Assert.True(Game.Shown("BuyPopup2") && Game.Shown("PopupNoMoney"));
        // Background skin 2 at 1000 costs more than the 500 left; on the character page two left
        // taps reach owned skin 1, where OK only equips it without a popup.
        Game.Run("tap OneClick_BuyItemNo", "tap OneClick_CharSkin", "tap OneClick_LL_Click", "tap OneClick_LL_Click", "tap OneClick_OK_Click");
        Assert.Equal(0, Game.Info.GameCharSkin);
        Assert.False(Game.Shown("BuyPopup"));
        // With no popup open, escape leaves the shop for level 1.
        Game.Run("key escape");
        Assert.Equal(1, Application.loadedLevel);

        Game.Start(true);
        // Both the purchase and the later equip come back after a restart, so each was saved.
        Assert.Equal(new[] { 500, 1, 0 }, new[] { Game.Info.GamePoint, Game.Info.Skin_Char[2], Game.Info.GameCharSkin });
    }
}
