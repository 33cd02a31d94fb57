/*
 * Runs the shop panel after a full launch: opening it over the main panel, switching tabs loaded
 * as cloned prefabs, and unlocking and selecting skins with points or, when points are short,
 * through a rewarded video. It also covers the bonus points panel, restoring purchases and the
 * pulsing shop button. Clicks are followed by advancing time so that tab loads, videos and fades
 * can finish.
 */
using System.Linq;
using ChartboostSDK;
using Game.Skins;
using GoogleMobileAds.Api;
using OnePF;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Game
{
    public class ShopTests : GameTest
    {
        /// <summary>
        /// Each tab's contents are an instantiated prefab, hence the (Clone) suffix in these paths.
        /// </summary>
        private const string Items = "Canvas/ShopPanel/ItemSkins(Clone)/";
        private const string Halloween = "Canvas/ShopPanel/HalloweenSkins(Clone)/";
        private const string Christmas = "Canvas/ShopPanel/ChristmasSkins(Clone)/";

        /// <summary>
        /// Opens the shop and gives it three seconds to load and show its interstitial.
        /// </summary>
        private static void OpenShop()
        {
            Assert.True(Player.Click("Canvas/MainPanel/ShopButton"));
            Host.Advance(3);
        }

        [Fact]
        public void TheShopOpensOverTheMainPanelWithAnInterstitialLoadsItsTabsAndCloses()
        {
            Launch();
            // Interstitials may come from either ad network, so their counts are summed.
            var interstitials = Ad.ShownInterstitials.Count + Chartboost.Shown.Count;
            // Earlier logins are counted so the test can check that opening the shop does not log
            // in again.
            var logins = Debug.Logged.Count(line => line == "PlayFab_login");
            OpenShop();

            // While the shop is open the tap zone ignores clicks.
            Assert.False(Player.Click("Canvas/MainPanel/TapZone"));
            Assert.Equal(interstitials + 1, Ad.ShownInterstitials.Count + Chartboost.Shown.Count);
            Assert.Equal(logins, Debug.Logged.Count(line => line == "PlayFab_login"));
            Assert.Equal("150\nтапов", TextAt(Items + "Dumbbell2/Table/Price"));
            Assert.True(Player.Click("Canvas/ShopPanel/Tabs/HalloweenTab"));
            Host.Advance(2);
            // Switching tabs removes the previous tab's contents.
            Assert.Null(Player.Find(Items + "Dumbbell2"));
            Assert.Equal("6,000\nтапов", TextAt(Halloween + "Jack/Table/Price"));
            Assert.Equal(20, Player.Find(Halloween.TrimEnd('/')).transform.childCount);
            Player.Click("Canvas/ShopPanel/Tabs/ChristmasTab");
            Host.Advance(2);
            Assert.Equal("РАЗБЛОКИРОВАТЬ", TextAt(Christmas + "FatherFrost/UnlockButton/Label"));
            Assert.Equal(35, Player.Find(Christmas.TrimEnd('/')).transform.childCount);
            Assert.True(Player.Click("Canvas/ShopPanel/Tabs/ItemsTab"));
            Host.Advance(2);
            // Going back to Items turns the Christmas toggle off, so the tabs behave as a group.
            Assert.False(At<Toggle>("Canvas/ShopPanel/Tabs/ChristmasTab").isOn);
            Assert.Equal("150\nтапов", TextAt(Items + "Dumbbell2/Table/Price"));

            Assert.True(Player.Click("Canvas/ShopPanel/CloseButton"));
            Assert.False(Shown("Canvas/ShopPanel"));
            // After closing, taps work again.
            Assert.True(Player.Click("Canvas/MainPanel/TapZone"));
        }

        [Fact]
        public void WithEnoughPointsUnlockWearsTheSkinAndTheSelectToggleWearsAnUnlockedOne()
        {
            Launch();
            // 12000 points is enough for Dumbbell3, and the points text still reads 12000 after
            // the unlock.
            Controller.UserPointsValue = 12000;
            OpenShop();

            Assert.True(Player.Click(Items + "Dumbbell3/UnlockButton"));
            Host.Advance(2);
            Assert.True(Shown(Items + "Dumbbell3/SelectToggle"));
            Assert.False(Shown(Items + "Dumbbell3/UnlockButton"));
            Assert.True(Shown("Kachoci/Item/Dumbbell3(Clone)"));
            Assert.Equal("12000", TextAt("Canvas/MainPanel/Points"));

            // The select toggle wears an already unlocked skin and unchecks the previous one.
            Assert.True(Player.Click(Items + "Dumbbell1/SelectToggle"));
            Host.Advance(2);
            Assert.True(Shown("Kachoci/Item/Dumbbell1(Clone)"));
            Assert.False(At<Toggle>(Items + "Dumbbell3/SelectToggle").isOn);

            Player.Click("Canvas/ShopPanel/Tabs/HalloweenTab");
            Host.Advance(2);
            Assert.True(Player.Click(Halloween + "Ghost/UnlockButton"));
            Host.Advance(2);
            // Unlocking Ghost wears it and switches the backdrop to Halloween.
            Assert.True(Shown("Ghost(Clone)"));
            Assert.True(Shown("Backgrounds/Halloween"));
            // After restart the chosen character, item and backdrop are all restored.
            Restart();
            Assert.Equal(CharacterSkinId.GHOST, CharacterSkinManager.Instance.CurrentSkinId);
            Assert.Equal(ItemSkinId.DUMBBELL1, ItemSkinManager.Instance.CurrentSkinId);
            Assert.True(Shown("Backgrounds/Halloween"));
        }

        /// <summary>
        /// Runs once for an item skin and once for a character skin, each with its own no-points
        /// panel.
        /// </summary>
        [Theory]
        [InlineData("ItemsTab", "ItemSkins(Clone)/Weight10", "NoPointsToUnlockItemSkinPanel")]
        [InlineData("ChristmasTab", "ChristmasSkins(Clone)/Bear", "NoPointsToUnlockCharacterSkinPanel")]
        public void TooFewPointsOpenTheNoPointsPanelWhoseVideoUnlocksAndWearsTheSkin(string tab, string entry, string panel)
        {
            Launch();
            OpenShop();
            Player.Toggle("Canvas/ShopPanel/Tabs/" + tab, true);
            Host.Advance(2);

            Assert.True(Player.Click("Canvas/ShopPanel/" + entry + "/UnlockButton"));
            Assert.True(Shown("Canvas/" + panel));
            // The panel blocks the shop's close button until No dismisses it.
            Assert.False(Player.Click("Canvas/ShopPanel/CloseButton"));
            Assert.True(Player.Click("Canvas/" + panel + "/NoButton"));
            Assert.False(Shown("Canvas/" + panel));

            Player.Click("Canvas/ShopPanel/" + entry + "/UnlockButton");
            Assert.True(Player.Click("Canvas/" + panel + "/YesButton"));
            // Yes plays a video; four seconds let it finish so the reward unlocks, selects and
            // wears the skin.
            Host.Advance(4);

            Assert.True(Shown("Canvas/ShopPanel/" + entry + "/SelectToggle"));
            Assert.True(At<Toggle>("Canvas/ShopPanel/" + entry + "/SelectToggle").isOn);
            Assert.True(Shown(entry.EndsWith("Bear") ? "Bear(Clone)" : "Kachoci/Item/Weight10(Clone)"));
        }

        [Fact]
        public void WithoutInternetOrWithoutAVideoTheNoAdPanelShows()
        {
            // No network at launch, so the video networks cannot connect.
            Host.InternetReachability = NetworkReachability.NotReachable;
            Launch();
            OpenShop();
            Player.Click(Items + "Weight10/UnlockButton");
            Player.Click("Canvas/NoPointsToUnlockItemSkinPanel/YesButton");
            Host.Advance(1);
            Assert.True(Shown("Canvas/NoAdPanel"));
            Assert.True(Player.Click("Canvas/NoAdPanel/CloseButton"));
            Assert.False(Shown("Canvas/NoAdPanel"));

            // Back online, but the video networks could not connect at start: no video to show.
            Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Player.Click(Items + "Weight10/UnlockButton");
            Player.Click("Canvas/NoPointsToUnlockItemSkinPanel/YesButton");
            Host.Advance(1);
            Assert.True(Shown("Canvas/NoAdPanel"));
            // Neither attempt unlocks the skin.
            Assert.False(ItemSkinManager.Instance.IsSkinUnlocked(ItemSkinId.WEIGHT10));
        }

        [Fact]
        public void TheBonusPanelAddsFiveThousandPointsByAVideo()
        {
            Launch();
            // 1999 makes the next tap reach 2000 and show the bonus button.
            Controller.UserPointsValue = 1999;
            Player.Click("Canvas/MainPanel/TapZone");
            Assert.True(Player.Click("Canvas/MainPanel/BonusPointsButton"));
            // The bonus panel blocks taps; closing it without choosing keeps the button.
            Assert.False(Player.Click("Canvas/MainPanel/TapZone"));
            Assert.True(Player.Click("Canvas/BonusPointsPanel/CloseButton"));
            Assert.True(Shown("Canvas/MainPanel/BonusPointsButton"));

            Player.Click("Canvas/MainPanel/BonusPointsButton");
            Assert.True(Player.Click("Canvas/BonusPointsPanel/YesButton"));
            Host.Advance(3);

            // The video adds 5000 to the 2000 points, giving 7000, and hides the button.
            Assert.Equal("7000", TextAt("Canvas/MainPanel/Points"));
            Assert.False(Shown("Canvas/MainPanel/BonusPointsButton"));

            // At 8000 the button returns; No hides it too but adds nothing.
            Controller.UserPointsValue = 7999;
            Player.Click("Canvas/MainPanel/TapZone");
            Player.Click("Canvas/MainPanel/BonusPointsButton");
            Assert.True(Player.Click("Canvas/BonusPointsPanel/NoButton"));
            Assert.False(Shown("Canvas/MainPanel/BonusPointsButton"));
            Assert.Equal("8000", TextAt("Canvas/MainPanel/Points"));
        }

        [Fact]
        public void RestoringPurchasesTurnsAdsOffAndUnlocksThePaidSkinsOnlyWhenPaid()
        {
            Launch();
            OpenShop();
            Assert.True(Player.Click("Canvas/ShopPanel/RestorePurchasesButton"));
            Host.Advance(1);
            // With nothing owned, restoring leaves AdValue true and banners still shown.
            Assert.True(Controller.AdValue);
            Assert.NotEmpty(Ad.ShownBanners);

            // Restarts with two products marked owned before launch.
            Restart(() =>
            {
                BillingStandIn.MarkOwned("com.example.tap.dracula");
                BillingStandIn.MarkOwned("com.example.tap.japangirl");
            });
            OpenShop();
            Player.Click("Canvas/ShopPanel/RestorePurchasesButton");
            Host.Advance(1);

            // Owned products turn AdValue off, remove banners and unlock only the matching skins;
            // Witch, not owned, stays locked.
            Assert.False(Controller.AdValue);
            Assert.Empty(Ad.ShownBanners);
            Assert.True(CharacterSkinManager.Instance.IsSkinUnlocked(CharacterSkinId.DRACULA));
            Assert.True(CharacterSkinManager.Instance.IsSkinUnlocked(CharacterSkinId.JAPAN_GIRL));
            Assert.False(CharacterSkinManager.Instance.IsSkinUnlocked(CharacterSkinId.WITCH));
        }

        [Fact]
        public void TheShopButtonPulsesWhileAnAffordableSkinIsLocked()
        {
            Launch();
            var button = Player.Find("Canvas/MainPanel/ShopButton").transform;
            Host.Advance(3);
            // With the starting points nothing is affordable, so the button keeps its normal
            // scale.
            Assert.Equal(Vector3.one, button.localScale);

            // 160 points affords Dumbbell2, priced at 150, so the button starts pulsing.
            Controller.UserPointsValue = 160;
            Host.Advance(2.5f);
            Assert.NotEqual(1f, button.localScale.x);

            // Once Dumbbell2 is unlocked nothing affordable is left locked and the button settles
            // back to scale one.
            ItemSkinManager.Instance.UnlockSkin(ItemSkinId.DUMBBELL2);
            Host.Advance(2.5f);
            Assert.Equal(Vector3.one, button.localScale);
        }
    }
}
