/*
 * Checks the two constant stores, Edition and GlobalConstants. Their initialiser components are
 * built as a scene builds them and fill the stores with typed values from test settings assets. A
 * lookup with an unknown key, or with a getter of the wrong type, logs an error and returns the
 * type's default.
 */
using System.Collections.Generic;
using System.Reflection;
using Cyvatix.Settings;
using UnityEngine;
using Xunit;

namespace Game.Tests.Framework
{
    public class ConstantsTests : EngineTest
    {
        /// <summary>Both constant stores are static and keep their first initialisation; tests start them afresh.</summary>
        private static void Forget(System.Type type)
        {
            // The instance is fetched from a static field, but isInitialized is cleared on that
            // instance, so the store the getters actually read is the one reset.
            var instance = type.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            type.GetField("isInitialized", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(instance, false);
        }

        [Fact]
        public void EditionInitialiserLoadsTheEditionAndRemovesItself()
        {
            Forget(typeof(Edition));
            EditionInitialiser initialiser = null;
            // Building inside Host.Build wakes the component with its editions list already set,
            // as a scene load would.
            Host.Build(() =>
            {
                initialiser = Create<EditionInitialiser>();
                Host.Set(initialiser, "editions", new List<EditionData> { new EditionData { Name = "Full", Path = "Tests/Edition" } });
            });
            // One frame is needed for the initialiser's work and self-removal to show.
            Host.Step();

            // This uses the Object == operator, which counts a destroyed object as null, so the
            // check passes once the initialiser has been destroyed.
            Assert.True(initialiser == null);
            Assert.Equal("Full", Edition.EditionName);
            Assert.Equal(1.5f, Edition.GetFloat("Speed"));
            // Assert.Equal widens the int result to float to match 3f, so this compares 3 with
            // 3.0.
            Assert.Equal(3f, Edition.GetInt("Lives"));
            Assert.Equal("Tap", Edition.GetString("Title"));
            // The expected list ends with an empty string, so an empty entry is expected to
            // survive loading.
            Assert.Equal(new List<string> { "a", "b", "" }, Edition.GetStringList("Names"));
            Assert.True(Edition.GetBool("Sound"));
            Assert.Equal(new Vector2(1, 2), Edition.GetVector2("Size"));
            Assert.Equal(new Vector3(1, 2, 3), Edition.GetVector3("Place"));
            Assert.Equal(new Rect(1, 2, 3, 4), Edition.GetRect("Area"));
            Assert.Equal(new Color(1, 0, 0.5f, 1), Edition.GetColor("Tint"));
            Assert.Equal(new Color32(255, 0, 0, 255).ToString(), Edition.GetColor32("Tint32").ToString());
        }

        [Fact]
        public void AnUnknownOrMistypedKeyIsReportedAndGivesTheDefault()
        {
            // Initialises straight from the settings asset's constants, with no initialiser
            // component or frame step.
            Edition.Initialize("Test", Resources.Load<EditionSettings>("Tests/Edition").Constants);

            Assert.Equal(0f, Edition.GetFloat("Missing"));
            // Debug.Logged holds messages prefixed with their level. "Speed" holds the float 1.5,
            // so asking it for a colour is the mistyped case and returns Color.black.
            Assert.Contains("Error: Константа не существует.", Debug.Logged);
            Assert.Equal(Color.black, Edition.GetColor("Speed"));
            Assert.Contains("Error: Константа не соответствует требуемому типу.", Debug.Logged);
        }

        [Fact]
        public void GlobalConstantsInitialiserSetsTheTypedConstants()
        {
            Forget(typeof(GlobalConstants));
            // There is no Host.Step here, so the constants are expected to be set while the
            // component wakes during the build.
            Host.Build(() => Host.Set(Create<GlobalConstantsInitialiser>(), "settings", Resources.Load<GlobalConstantsSettings>("Tests/GlobalConstants")));

            Assert.True(GlobalConstants.IsInit());
            Assert.Equal(3f, GlobalConstants.GetInt("Lives"));
            Assert.Equal(new Vector3(1, 2, 3), GlobalConstants.GetVector3("Place"));
            Assert.Equal(new Rect(1, 2, 3, 4), GlobalConstants.GetRect("Area"));
            // Color32 converts implicitly to Color, so Tint32's 255, 0, 0, 255 is compared as 1,
            // 0, 0, 1.
            Assert.Equal(new Color(1, 0, 0, 1), GlobalConstants.GetColor32("Tint32"));
            // Only two names are expected here, while the Edition asset's list carries a third,
            // empty one.
            Assert.Equal(new List<string> { "a", "b" }, GlobalConstants.GetStringList("Names"));
        }
    }
}
