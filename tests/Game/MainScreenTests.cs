/*
 * Plays the gameplay screen through UI paths after a full launch and checks what the player sees,
 * hears and keeps. Taps update the points text, the stored profile field, particles, sounds and
 * animator triggers, and the 100th and 2000th taps add effects and the bonus button. Idling makes
 * the character drink. The leader line, audio toggles, service buttons and periodic score
 * reporting depend on sign-in and on settings surviving a restart.
 */
using System.Linq;
using Cyvatix.Deprecated.Profiles;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Game
{
    public class MainScreenTests : GameTest
    {
        private static int Stored(string key)
        {
            // Reads the raw int stored in the current profile under key, without undoing any
            // transform applied to it.
            return Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.CurrentProfile.GetField<FieldInt>(key).Value;
        }

        [Fact]
        public void ATapAddsAPointShownAndSavedXorStored()
        {
            Launch();

            Assert.True(Player.Click("Canvas/MainPanel/TapZone"));

            Assert.Equal("1", TextAt("Canvas/MainPanel/Points"));
            // The profile keeps the points XORed with 0xFAFAFAFA, not the plain value: one tap
            // stores 1 ^ 0xFAFAFAFA.
            Assert.Equal(1 ^ unchecked((int)0xFAFAFAFA), Stored("UserPoints_New"));
            // The Tap sprite is expected to be hidden right after a click.
            Assert.False(At<SpriteRenderer>("Tap").enabled);
            Assert.True(At<ParticleSystem>("GameplayParticles/PlusOne").isPlaying);
            Assert.Equal(new[] { "Tap" }, At<AudioSource>("Audio/Effects").OneShots);
            Assert.Contains("Gym", At<Animator>("Kachoci").TriggerLog);
        }

        [Fact]
        public void EveryHundredthAndTwoThousandthTapBringTheirEffectsAndTheBonusButton()
        {
            Launch();
            // With 98 points the next two taps reach 99 and 100; only the tap reaching 100 plays
            // the Nichoci effect.
            Controller.UserPointsValue = 98;
            Player.Click("Canvas/MainPanel/TapZone");
            Assert.Equal(0, At<ParticleSystem>("GameplayParticles/Nichoci").PlayCount);

            Player.Click("Canvas/MainPanel/TapZone");
            Assert.Equal(1, At<ParticleSystem>("GameplayParticles/Nichoci").PlayCount);
            Assert.False(Shown("Canvas/MainPanel/BonusPointsButton"));

            // The next tap reaches 2000, which plays confetti and flash and shows the bonus
            // button, but does not play Nichoci again although 2000 is also a multiple of 100.
            Controller.UserPointsValue = 1999;
            Player.Click("Canvas/MainPanel/TapZone");
            Assert.True(At<ParticleSystem>("GameplayParticles/Confetti1").isPlaying);
            Assert.True(At<ParticleSystem>("GameplayParticles/Flash").isPlaying);
            Assert.Equal(1, At<ParticleSystem>("GameplayParticles/Nichoci").PlayCount);
            // Each milestone sound comes before that tap's own Tap: 99 gives Tap, 100 gives
            // Progress then Tap, and 2000 gives Upgrade then Tap.
            Assert.Equal(new[] { "Tap", "Progress", "Tap", "Upgrade", "Tap" }, At<AudioSource>("Audio/Effects").OneShots);
            Assert.True(Shown("Canvas/MainPanel/BonusPointsButton"));
        }

        [Fact]
        public void TheCharacterDrinksAfterOneAndAHalfIdleSecondsAndTheDefaultOneReddens()
        {
            Launch();
            Player.Click("Canvas/MainPanel/TapZone");
            Player.Click("Canvas/MainPanel/TapZone");
            // After two taps the Red overlay's alpha sits between 0.15 and 0.2.
            Assert.InRange(At<SpriteRenderer>("Red").color.a, 0.15f, 0.2f);

            Host.Advance(1.2f);
            Assert.False(At<Animator>("Kachoci").GetBool("Drink"));
            // The drink starts between 1.2 and 1.7 idle seconds, matching a 1.5-second threshold,
            // and the redness then fades below 0.15.
            Host.Advance(0.5f);
            Assert.True(At<Animator>("Kachoci").GetBool("Drink"));
            Assert.True(At<ParticleSystem>("GameplayParticles/Sweat").isPlaying);
            Assert.True(At<SpriteRenderer>("Red").color.a < 0.15f);

            Player.Click("Canvas/MainPanel/TapZone");
            // A tap ends the drink.
            Assert.False(At<Animator>("Kachoci").GetBool("Drink"));
            global::Game.Skins.CharacterSkinManager.Instance.ChangeSkin(global::Game.Skins.CharacterSkinId.GHOST);
            // Right after the skin change taps are refused; two seconds later they work again and
            // Red is fully clear, since only the default character reddens.
            Assert.False(Player.Click("Canvas/MainPanel/TapZone"));
            Host.Advance(2);
            Assert.True(Player.Click("Canvas/MainPanel/TapZone"));
            Assert.Equal(0f, At<SpriteRenderer>("Red").color.a);
        }

        [Fact]
        public void TheLeaderLineShowsThePlayerWhenSignedInAndAheadElseTheStoredLeader()
        {
            Launch();
            // Signed in and ahead of the stored leader, the leader line shows the player and
            // follows the current points.
            Assert.Equal("Player", TextAt("Canvas/MainPanel/LeaderName"));
            Controller.UserPointsValue = 5;
            Host.Step();
            Assert.Equal("5", TextAt("Canvas/MainPanel/LeaderPoints"));

            // With sign-in failing, the leader points from the previous run stay, so 9 points do
            // not replace the 5 shown.
            Restart(SignInFails);
            Assert.Equal("Player", TextAt("Canvas/MainPanel/LeaderName"));
            Controller.UserPointsValue = 9;
            Host.Step();
            Assert.Equal("5", TextAt("Canvas/MainPanel/LeaderPoints"));
        }

        [Fact]
        public void TheSoundAndMusicTogglesSwapTheirImagesDriveTheAudioAndAreSaved()
        {
            Launch();

            // Clicking flips the sounds toggle off; the music toggle is set directly to off.
            Assert.True(Player.Click("Canvas/MainPanel/SoundsToggle"));
            Assert.True(Player.Toggle("Canvas/MainPanel/MusicToggle", false));
            Player.Click("Canvas/MainPanel/TapZone");

            Assert.False(At<Image>("Canvas/MainPanel/MusicToggle/OnImage").enabled);
            Assert.True(At<Image>("Canvas/MainPanel/MusicToggle/OffImage").enabled);
            Assert.False(At<AudioSource>("Audio/Music").isPlaying);
            // With sounds off, the tap plays no one-shot effect.
            Assert.Empty(At<AudioSource>("Audio/Effects").OneShots);
            Restart();
            // The music toggle's state is restored after restart and keeps the music stopped until
            // it is switched back on.
            Assert.False(At<Toggle>("Canvas/MainPanel/MusicToggle").isOn);
            Assert.False(At<AudioSource>("Audio/Music").isPlaying);
            Player.Toggle("Canvas/MainPanel/MusicToggle", true);
            Assert.True(At<AudioSource>("Audio/Music").isPlaying);
            Assert.True(At<Image>("Canvas/MainPanel/MusicToggle/OnImage").enabled);
        }

        [Fact]
        public void TheLeaderboardAndAchievementsButtonsShowWhenSignedInAndSignInOtherwise()
        {
            Launch();
            Player.Click("Canvas/MainPanel/LeaderboardButton");
            Player.Click("Canvas/MainPanel/AchievementsButton");
            // Signed in, each button opens its service screen.
            Assert.Equal(new[] { "leaderboard", "achievements" }, Service.ShownUI);

            Restart(SignInFails);
            // Sign-in failed at launch but now succeeds: clicking achievements while signed out
            // signs in, and the achievements screen is not among those shown.
            UnityEngine.SocialPlatforms.Local.SignInSucceeds = true;
            Player.Click("Canvas/MainPanel/AchievementsButton");
            Host.Step();
            Assert.True(global::Game.Assistants.GameServiceAssistant.Instance.IsLoggedIn);
            Assert.Equal(new[] { "leaderboard" }, Service.ShownUI);
        }

        [Fact]
        public void EverySixtySecondsTheScoreIsReportedAndReachedAchievementsUnlocked()
        {
            Launch();
            // 60000 is above both achievement thresholds named below.
            Controller.UserPointsValue = 60000;
            Assert.Empty(Service.Achievements);

            // Reporting runs on a 60-second cycle, so nothing is sent or unlocked until it
            // elapses.
            Host.Advance(60);

            Assert.Equal(60000, Service.Scores["points"]);
            // Sorting the keys by length, then text, gives a fixed order for comparison.
            Assert.Equal(new[] { "points_10000", "points_50000" }, Service.Achievements.Keys.OrderBy(k => k.Length).ThenBy(k => k));
        }
    }
}
