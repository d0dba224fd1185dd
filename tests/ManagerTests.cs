/*
 * Drives the purchase, ad, Play Games and analytics managers. Store purchases are refused and then
 * approved through the shop buttons, and direct calls that no screen makes follow. The tests check
 * the GameInfo fields and printed lines that each step leaves.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ManagerTests
{
    [Fact]
    public void RefusedPurchaseChangesNothing()
    {
        Game.Start();
        // The store declines while approvePurchases is unset, so both taps print a not-paid line
        // and nothing is granted.
        string output = Game.Run("tap OneClick_CloseBannerEnd", "tap OnClcick_NoAdsBut", "tap OneClick_SkinShop", "tap OnClick_Set_AdsSkin", "wait 2");
        Assert.Contains("purchase of no_ads not paid", output);
        Assert.Contains("purchase of allskin_noad not paid", output);
        Assert.Equal(0, Game.Info.NoAdsData + Game.Info.AllStage + Game.Info.AllPlayer + Game.Info.AllBall + Game.Info.InAppBuyCheck);
        // A background-skin sum of 1 here, against 10 after buying a whole set, means only one
        // skin is owned.
        Assert.Equal(1, Game.Info.Skin_Back.Sum());
        Assert.True(Game.Shown("OnClick_NoAdsBut") && Game.Shown("OnClick_Set_AdsSkin") && Game.Shown("RewardBut"));
    }

    [Fact]
    public void ApprovedPurchasesGrantTheirContent()
    {
        Game.Start();
        // This is set after Start, so the purchases below reach ProcessPurchase.
        UnityPurchasing.approvePurchases = true;
        Game.Run("tap OneClick_CloseBannerEnd", "tap OneClick_SkinShop", "tap OnClick_All_Ball", "wait 1");
        // All_Ball raises only the ball skins to 10 and sets AllBall, while the other sets stay at
        // 1.
        Assert.Equal(new[] { 1, 1, 10, 1 }, new[] { Game.Info.Skin_Back.Sum(), Game.Info.Skin_Char.Sum(), Game.Info.Skin_Ball.Sum(), Game.Info.AllBall });
        Assert.False(Game.Shown("OnClick_All_Ball"));
        Game.Run("tap OneClick_ExitSkinShop");
        Assert.True(Game.Shown("OnClcick_NoAdsBut") && Game.Shown("RewardBut"));
        // No-ads hides the banner and removes the no-ads and reward buttons and the reward timer.
        string output = Game.Run("tap OnClcick_NoAdsBut", "wait 1");
        Assert.Contains("[ad] banner hidden", output);
        Assert.Equal(1, Game.Info.NoAdsData);
        Assert.False(Game.Shown("OnClcick_NoAdsBut") || Game.Shown("RewardBut") || Game.Shown("RewardTime"));

        Game.Run("tap OneClick_SkinShop", "tap OnClick_All_Stage", "wait 1");
        Assert.True(Game.Shown("OnClick_Set_AdsSkin") && !Game.Shown("OnClick_All_Stage") && !Game.Shown("RewardBut"));
        Game.Run("tap OnClick_All_Player", "wait 1");
        Assert.Equal(new[] { 10, 10, 1, 1 }, new[] { Game.Info.Skin_Back.Sum(), Game.Info.Skin_Char.Sum(), Game.Info.AllStage, Game.Info.AllPlayer });
        Assert.False(Game.Shown("OnClick_Set_AdsSkin"));

        Game.Start();
        UnityPurchasing.approvePurchases = true;
        Game.Run("tap OneClick_SkinShop", "tap OnClick_Set_AdsSkin", "wait 1");
        // The ad-free skin bundle sets all four flags and owns every skin: 3 sets of 10 makes 30.
        Assert.Equal(new[] { 1, 1, 1, 1, 30 }, new[] { Game.Info.NoAdsData, Game.Info.AllStage, Game.Info.AllPlayer, Game.Info.AllBall,
            Game.Info.Skin_Back.Sum() + Game.Info.Skin_Char.Sum() + Game.Info.Skin_Ball.Sum() });
        Assert.False(Game.Shown("OnClick_Set_AdsSkin") || Game.Shown("OnClick_NoAdsBut") || Game.Shown("RewardBut"));
        // After a restart that keeps the file, AllBall is still 1, so the purchase was saved.
        Game.Start(true);
        Assert.Equal(1, Game.Info.AllBall);
    }

    [Fact]
    public void ManagersAnswerTheCallsNoScreenMakes()
    {
        Game.Start();
        AdMobManager ads = Single<AdMobManager>.ins;
        RewardBasedVideoAd.SetReward("YOUR_REWARDED_VIDEO_AD_UNIT_ID", "Gift_AD", 1);
        string output = Game.Output(() =>
        {
            ads.Call_Interstitial();
            ads.RequestRewardBasedVideo();
            ads.showAd();
        });
        Assert.Contains("[ad] interstitial shown", output);
        // With a Gift_AD reward of 1, showAd brings GamePoint to 750 and RewardGetPoint to 2.
        Assert.Equal(750, Game.Info.GamePoint);
        Assert.Equal(2, Game.Info.RewardGetPoint);
        RewardBasedVideoAd.SetReward("YOUR_REWARDED_VIDEO_AD_UNIT_ID", "coins", 5);
        ads.showAd();
        // A coins reward of 5 leaves GamePoint at 750 while RewardGetPoint goes from 2 to 6.
        Assert.Equal(750, Game.Info.GamePoint);
        Assert.Equal(6, Game.Info.RewardGetPoint);

        GPlayManager play = Single<GPlayManager>.ins;
        // The signed-in user reads as Player with an image, and after LogoutGPGS both are null.
        Assert.Equal("Player", play.GetNameGPGS());
        Assert.NotNull(play.GetImageGPGS());
        play.LogoutGPGS();
        Assert.Null(play.GetNameGPGS());
        Assert.Null(play.GetImageGPGS());
    }

    [Fact]
    public void AnalyticsBeforeInitIsOnlyLogged()
    {
        Game.Start();
        AnalyticsManager analytics = new GameObject("Fresh").AddComponent<AnalyticsManager>();
        string output = Game.Output(() =>
        {
            analytics.LogScreen("screen");
            analytics.LogEvent("a", "b", "c", 1);
        });
        // A fresh, never-initialized AnalyticsManager prints one NullReferenceException for each
        // of the two calls and no [analytics] line.
        Assert.Equal(2, output.Split("NullReferenceException").Length - 1);
        Assert.DoesNotContain("[analytics]", output);
    }
}
