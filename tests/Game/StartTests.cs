/*
 * Follows the launch from the title scene into gameplay and checks the services and stored data
 * the game starts with. Sign-in success is set on the local social platform before launch. PlayFab
 * accounts are prepared beforehand to test cloud points and the leader line. An old-format profile
 * written as BSON checks that its points are taken over once.
 */
using System;
using System.IO;
using System.Linq;
using Analytics;
using Cyvatix.Deprecated.Profiles;
using Cyvatix.WebServices;
using GoogleMobileAds.Api;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;
using Play;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

namespace Game.Tests.Game
{
    public class StartTests : GameTest
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TheTitleMovesToTheGameplaySceneWhetherSignInSucceedsOrNot(bool signIn)
        {
            UnityEngine.SocialPlatforms.Local.SignInSucceeds = signIn;
            Player.Launch();
            // One frame in, only the title is shown.
            Host.Step();
            Assert.True(Shown("TitleCanvas/Title"));

            // Within a second the title is gone and gameplay is up, whichever way sign-in went.
            Host.Advance(1);

            Assert.Null(Player.Find("TitleCanvas"));
            Assert.True(Shown("Canvas/MainPanel/TapZone"));
            Assert.Equal(signIn, global::Game.Assistants.GameServiceAssistant.Instance.IsLoggedIn);
            // Neither the initialiser nor the cheat panel remains in the gameplay scene.
            Assert.Null(Player.Find("Initialiser"));
            Assert.Null(Player.Find("Canvas/CheatPanel"));
        }

        [Fact]
        public void TheGameplaySceneStartsItsServicesAndRestoresThePlayersProfile()
        {
            Launch();

            // Starting all services must log no exception.
            Assert.DoesNotContain(Debug.Logged, line => line.StartsWith("Exception"));
            Assert.Equal(new[] { "ca-app-pub-0000000000000000/1000000001" }, Ad.ShownBanners);
            Assert.True(PlayFabClientAPI.IsClientLoggedIn());
            Assert.True(OpenIABWrapper.Instance.IsConnected);
            Assert.True(OpenIABWrapper.Instance.Settings.StoreProducts.GetData("Witch").IsLoaded);
            Assert.Equal("YOUR_FLURRY_API_KEY", MonoSingleton<Flurry>.Instance.SessionApiKey);
            Assert.True(Shown("Kachoci/Item/Dumbbell1(Clone)"));
            Assert.True(Shown("Audio/Music") && At<AudioSource>("Audio/Music").isPlaying);

            Player.Click("Canvas/MainPanel/TapZone");
            Player.Toggle("Canvas/MainPanel/SoundsToggle", false);
            global::Game.Skins.CharacterSkinManager.Instance.ChangeSkin(global::Game.Skins.CharacterSkinId.WITCH);
            // Points, the sound toggle and the worn skin must all come back after restart.
            Restart();

            Assert.Equal("1", TextAt("Canvas/MainPanel/Points"));
            Assert.False(At<UnityEngine.UI.Toggle>("Canvas/MainPanel/SoundsToggle").isOn);
            Assert.Equal(global::Game.Skins.CharacterSkinId.WITCH, global::Game.Skins.CharacterSkinManager.Instance.CurrentSkinId);
        }

        [Fact]
        public void CloudPointsAreComparedAndTheLeaderboardFillsTheLeaderLine()
        {
            // Sign-in is off, so the leader line has to come from PlayFab data.
            UnityEngine.SocialPlatforms.Local.SignInSucceeds = false;
            PlayFabSettings.TitleId = "A1B2";
            // A rival account with a display name and a points statistic of 7000.
            PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = "rival", CreateAccount = true }, null, null);
            Host.Step();
            PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest { DisplayName = "Rival" }, null, null);
            PlayFabClientAPI.UpdateUserStatistics(new UpdateUserStatisticsRequest { UserStatistics = new System.Collections.Generic.Dictionary<string, int> { { "points", 7000 } } }, null, null);
            // Then the account keyed by the device id, whose publisher data holds 3000 points.
            PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = SystemInfo.deviceUniqueIdentifier, CreateAccount = true }, null, null);
            Host.Step();
            PlayFabClientAPI.UpdateUserPublisherData(new UpdateUserDataRequest { Data = new System.Collections.Generic.Dictionary<string, string> { { "points", "3000" } } }, null, null);
            Host.Step();

            Launch();

            // The cloud 3000 becomes the local points, and the rival, ahead with 7000, fills the
            // leader line.
            Assert.Equal("3000", TextAt("Canvas/MainPanel/Points"));
            Assert.Equal("Rival", TextAt("Canvas/MainPanel/LeaderName"));
            Assert.Equal("7000", TextAt("Canvas/MainPanel/LeaderPoints"));
        }

        [Fact]
        public void PointsOfAProfileInTheOldLocationAreTakenOverOnceAndItsFolderRemoved()
        {
            var old = Path.Combine(Application.persistentDataPath, "profiles");
            Directory.CreateDirectory(old);
            using (var file = File.Create(Path.Combine(old, "Default.prf")))
            {
                var writer = new BsonWriter(file);
                // The old profile stores 700 XORed with the same constant the current profile
                // uses.
                new JObject { { "profile", new JObject { { "fields", new JObject { { "UserPoints_New", 700 ^ unchecked((int)0xFAFAFAFA) } } } } } }.WriteTo(writer);
                writer.Flush();
            }

            Launch();

            // 50700 is 50000 more than the 700 stored in the old file.
            Assert.Equal("50700", TextAt("Canvas/MainPanel/Points"));
            // The old folder is removed once its points are taken over.
            Assert.False(Directory.Exists(old));
            // A marker file is written in the data folder; after restart the points are not added
            // again and the marker is still there.
            Directory.CreateDirectory(Application.persistentDataPath);
            var kept = Path.Combine(Application.persistentDataPath, "kept");
            File.WriteAllText(kept, "");
            Restart();
            Assert.Equal("50700", TextAt("Canvas/MainPanel/Points"));
            Assert.True(File.Exists(kept));
        }
    }
}
