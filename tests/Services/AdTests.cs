/*
 * Exercises several ad network wrappers and the two controllers built on them. Each wrapper is
 * initialised from a settings asset through Initialise, and its result events are logged as
 * strings. Simulated time lets loads and shows complete, and static lists such as Ad.ShownBanners
 * and Chartboost.Shown record what reached each network. The controller tests combine several
 * wrappers with MainThreadAssistant. They check which network is used in turn and that callbacks
 * fire once per success.
 */
using System.Collections.Generic;
using System.Linq;
using ChartboostSDK;
using Cyvatix.AdMobWrapper;
using Cyvatix.Chartboost;
using Cyvatix.UnityAdsWrapper;
using Cyvatix.WebServices;
using Game.Assistants;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Game.Tests.Services
{
    public class AdTests : EngineTest
    {
        /// <summary>
        /// These are the ad unit ids the test expects the AdMob settings to give for the Default
        /// banner and the Interstitial alias.
        /// </summary>
        private const string Banner = "ca-app-pub-0000000000000000/1000000001";
        private const string Interstitial = "ca-app-pub-0000000000000000/1000000002";

        [Fact]
        public void AdMobShowsAndHidesTheBannerByAliasAndLoadsAndShowsAnInterstitial()
        {
            Initialise<AdMobWrapperInitialiser>("m_settings", "Settings/AdMobSettings");
            var admob = AdMobWrapper.Instance;
            var log = new List<string>();
            admob.BannerShowResult += (s, e) => log.Add("banner " + e.Alias + " " + e.Success);
            admob.InterstitialLoadResult += (s, e) => log.Add("load " + e.Alias + " " + e.Success);
            admob.InterstitialShowResult += (s, e) => log.Add("show " + e.Success);

            admob.ShowBanner("Default");
            // An alias absent from the settings reports failure through BannerShowResult instead
            // of throwing.
            admob.ShowBanner("Missing");
            admob.LoadInterstitial("Interstitial");
            Host.Advance(0.5f);
            Assert.Equal(new[] { Banner }, Ad.ShownBanners);
            Assert.True(admob.IsInterstitialLoaded("Interstitial"));

            admob.HideBanner("Default");
            admob.ShowInterstitial("Interstitial");
            Host.Advance(0.5f);
            Assert.Empty(Ad.ShownBanners);
            Assert.Equal(new[] { Interstitial }, Ad.ShownInterstitials);
            // Showing uses up the loaded interstitial, so a new load is needed before the next
            // show.
            Assert.False(admob.IsInterstitialLoaded("Interstitial"));
            // The log is sorted first, so the check does not depend on the order in which the
            // events fired.
            Assert.Equal(new[] { "banner Default True", "banner Missing False", "load Interstitial True", "show True" }, log.OrderBy(l => l));
        }

        [Fact]
        public void ChartboostConnectsAndShowsInterstitialsAndRewardedVideosTwiceInARow()
        {
            Initialise<ChartboostInitializer>("Settings", "Settings/ChartboostSettings");
            var chartboost = ChartboostWrapper.Instance;
            var log = new List<string>();
            chartboost.ConnectResult += (s, e) => log.Add("connect " + e.Success);
            chartboost.VideoShowResult += (s, e) => log.Add("video " + e.Success);
            chartboost.InterstitialShowResult += (s, e) => log.Add("interstitial " + e.Success);
            chartboost.Connect();
            Host.Advance(0.5f);

            // The second pass checks that a rewarded video can be loaded and shown again after the
            // first show.
            for (var i = 0; i < 2; i++)
            {
                chartboost.LoadVideo("rewardedVideo");
                chartboost.LoadInterstitial("Interstitial");
                Host.Advance(2);
                Assert.True(chartboost.HasLoadedVideo("rewardedVideo"));
                chartboost.ShowVideo("rewardedVideo");
                chartboost.ShowInterstitial("Interstitial");
                Host.Advance(2);
                Assert.False(chartboost.HasLoadedVideo("rewardedVideo"));
            }

            Assert.Equal(new[] { "connect True", "video True", "interstitial True", "video True", "interstitial True" }, log);
            // Four shows in all: one video and one interstitial per pass.
            Assert.Equal(4, Chartboost.Shown.Count);

            log.Clear();
            chartboost.VideoLoadResult += (s, e) => log.Add("video load " + e.Success);
            chartboost.InterstitialLoadResult += (s, e) => log.Add("interstitial load " + e.Success);
            // With no network, both loads report false within three seconds. The further 35
            // seconds add no more results, so the count stays at two.
            Host.InternetReachability = NetworkReachability.NotReachable;
            chartboost.LoadVideo("rewardedVideo");
            chartboost.LoadInterstitial("Interstitial");
            Host.Advance(3);
            Assert.Equal(new[] { "video load False", "interstitial load False" }, log);
            Host.Advance(35);
            Assert.Equal(2, log.Count);
        }

        [Fact]
        public void UnityAdsConnectsAndPlaysARewardedVideo()
        {
            Initialise<UnityAdsWrapperInitialiser>("Settings", "Settings/UnityAdsSettings");
            var unityAds = UnityAdsWrapper.Instance;
            var log = new List<string>();
            unityAds.ConnectResult += (s, e) => log.Add("connect " + e.Success);
            unityAds.VideoLoadResult += (s, e) => log.Add("load " + e.Success);
            unityAds.VideoShowResult += (s, e) => log.Add("show " + e.Success);

            unityAds.Connect();
            unityAds.LoadVideo("rewardedVideo");
            Host.Advance(1);
            unityAds.ShowVideo("rewardedVideo");
            Host.Advance(1);

            Assert.Equal(new[] { "connect True", "load True", "show True" }, log);
            Assert.Equal(new[] { "rewardedVideo" }, Advertisement.Shown);
        }

        [Fact]
        public void UnityAdsDoesNotConnectOffline()
        {
            Host.InternetReachability = NetworkReachability.NotReachable;
            // Reachability is set before the initialiser runs, so the wrapper starts out offline.
            Initialise<UnityAdsWrapperInitialiser>("Settings", "Settings/UnityAdsSettings");
            var log = new List<string>();
            UnityAdsWrapper.Instance.ConnectResult += (s, e) => log.Add("connect " + e.Success);

            UnityAdsWrapper.Instance.Connect();
            Host.Advance(0.5f);

            Assert.Equal(new[] { "connect False" }, log);
        }

        [Fact]
        public void AdColonyConnectsAndPaysItsRewardedVideo()
        {
            Initialise<AdColonyInitialiser>("m_settings", "Settings/AdColonySettings");
            var adColony = AdColonyWrapper.Instance;
            var log = new List<string>();
            adColony.VideoLoadResult += (s, e) => log.Add("load " + e.Success);
            adColony.VideoShowResult += (s, e) => log.Add("show " + e.Success);

            adColony.Connect();
            adColony.LoadVideo("rewardedVideo");
            Host.Advance(0.5f);
            // The video counts as loaded only once time has passed after LoadVideo.
            Assert.True(adColony.HasLoadedVideo("rewardedVideo"));
            adColony.ShowVideo("rewardedVideo");
            Host.Advance(0.5f);

            Assert.Equal(new[] { "load True", "show True" }, log);
            Assert.Single(AdColony.Shown);
        }

        [Fact]
        public void InterstitialControllerShowsCrossPromoFirstAndSwitchesNetworkWhenALoadFails()
        {
            // Under the Tests/AdMobFailing settings, AdMob is expected to show only the
            // cross-promo unit, while the interstitial comes from Chartboost.
            Initialise<AdMobWrapperInitialiser>("m_settings", "Tests/AdMobFailing");
            Initialise<ChartboostInitializer>("Settings", "Settings/ChartboostSettings");
            Host.Build(() => Create<MainThreadAssistant>());
            var controller = new InterstitialController();
            var loaded = 0;

            controller.LoadCrossPromo();
            controller.LoadInterstitial(() => loaded++);
            Host.Advance(3);
            // One successful load calls the callback once.
            Assert.Equal(1, loaded);

            // The cross-promo is shown first, on AdMob as unit-cross, and the following
            // ShowInterstitial goes to Chartboost's Default location.
            controller.ShowInterstitialOrCrossPromo();
            controller.ShowInterstitial();
            Host.Advance(0.5f);

            Assert.Equal(new[] { "unit-cross" }, Ad.ShownInterstitials);
            Assert.Equal(new[] { "Default" }, Chartboost.Shown);

            // After another show, two loads in a row raise the counter by one in total, from 1 to
            // 2.
            controller.ShowInterstitial();
            controller.LoadInterstitial(() => loaded++);
            controller.LoadInterstitial(() => loaded++);
            Host.Advance(3);
            Assert.Equal(2, loaded);
        }

        [Fact]
        public void VideoControllerPaysTheRewardAndMovesToTheNextNetwork()
        {
            Initialise<UnityAdsWrapperInitialiser>("Settings", "Settings/UnityAdsSettings");
            Initialise<AdColonyInitialiser>("m_settings", "Settings/AdColonySettings");
            Initialise<ChartboostInitializer>("Settings", "Settings/ChartboostSettings");
            Host.Build(() => Create<MainThreadAssistant>());
            var videos = new VideoController();
            // Three seconds give the networks time to connect and load before the first HaveVideo
            // check.
            Host.Advance(3);
            var rewards = 0;

            for (var i = 0; i < 3; i++)
            {
                Assert.True(videos.HaveVideo);
                videos.ShowVideo(() => rewards++);
                Host.Advance(2);
            }

            // Each of the three shows pays one reward, and each network shows exactly once, so the
            // controller moves on to another network after every show.
            Assert.Equal(3, rewards);
            Assert.Single(Advertisement.Shown);
            Assert.Single(AdColony.Shown);
            Assert.Single(Chartboost.Shown);
        }
    }
}
