/*
 * Covers the older profile system. A manager is woken with a profile prefab and a version, every
 * field type is saved and read back by a new manager, a major-version change clears saves, a level
 * makes a JSON round trip, and a game assistant keeps its skin settings. Wake builds the manager
 * with a child named Default and then selects it. Restart destroys the manager, so the next Wake
 * must load from disk. The save location depends on Host.DebugBuild, which the theory checks with
 * two file paths.
 */
using System.Collections.Generic;
using System.IO;
using Cyvatix.Deprecated.Profiles;
using Game.Assistants;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Game.Tests.Profiles
{
    public class DeprecatedProfilesTests : EngineTest
    {
        /// <summary>A manager with a "Default" child made from the profile prefab, woken as in a scene, Default made current as the game does.</summary>
        private static ProfilesManager Wake(string profilePrefab, float version)
        {
            ProfilesManager manager = null;
            Host.Build(() =>
            {
                manager = Create<ProfilesManager>();
                var prefab = Resources.Load<Profile>(profilePrefab);
                // The version and prefab go into private fields before the child is parented, so
                // both are set by the time the manager wakes.
                Host.Set(manager, "m_version", version);
                Host.Set(manager, "m_prefabProfile", prefab);
                var profile = Object.Instantiate(prefab.gameObject);
                profile.name = "Default";
                profile.transform.SetParent(manager.transform);
            });
            // CurrentName is set after Build, once the manager has woken with its Default child in
            // place.
            manager.CurrentName = "Default";
            return manager;
        }

        private static void Restart(ProfilesManager manager)
        {
            // DestroyImmediate removes the manager at once so the next Wake starts clean, while
            // the saved files stay on disk.
            Object.DestroyImmediate(manager.gameObject);
        }

        [Theory]
        [InlineData(true, "/files_d1/profiles/Default.json")]
        [InlineData(false, "/files/profiles/Default.prf")]
        public void EveryFieldTypeIsSavedAndLoadedBackByANewManager(bool debugBuild, string file)
        {
            // A debug build writes a .json file under files_d1 and a release build writes a .prf
            // file under files. Both must read back the same values.
            Host.DebugBuild = debugBuild;
            var manager = Wake("Tests/AllFields", 1);
            var profile = manager.CurrentProfile;
            var tutorial = profile.GetField<FieldTutorial>("Tutorial");
            tutorial.IsOver = true;
            tutorial.Steps = new List<FieldTutorial.FieldTutorialStep> { new FieldTutorial.FieldTutorialStep { Name = "tap", IsOver = true } };
            profile.GetField<FieldBool>("Bool").Value = true;
            profile.GetField<FieldFloat>("Float").Value = 2.5f;
            profile.GetField<FieldFloatOne>("FloatOne").Value = 0.25f;
            profile.GetField<FieldInt>("Int").Value = 7;
            profile.GetField<FieldRect>("Rect").Value = new Rect(1, 2, 3, 4);
            profile.GetField<FieldString>("String").Value = "Tap";
            profile.GetField<FieldVector2>("Vector2").Value = new Vector2(1, 2);
            profile.GetField<FieldVector3>("Vector3").Value = new Vector3(1, 2, 3);
            profile.GetField<FieldVector4>("Vector4").Value = new Vector4(1, 2, 3, 4);
            // Only the pack count is checked after reload, so two default packs are enough.
            profile.GetField<FieldPacksList>("Packs").Packs = new[] { new FieldPack(), new FieldPack() };
            // Save returns true, and the file for this build type must then exist under
            // DataFolder.
            Assert.True(manager.Save());
            Assert.True(File.Exists(DataFolder + file));
            Restart(manager);

            profile = Wake("Tests/AllFields", 1).CurrentProfile;

            Assert.True(profile.GetField<FieldTutorial>("Tutorial").IsOver);
            Assert.Equal("tap", profile.GetField<FieldTutorial>("Tutorial").Steps[0].Name);
            Assert.True(profile.GetField<FieldBool>("Bool").Value);
            Assert.Equal(2.5f, profile.GetField<FieldFloat>("Float").Value);
            Assert.Equal(0.25f, profile.GetField<FieldFloatOne>("FloatOne").Value);
            Assert.Equal(7, profile.GetField<FieldInt>("Int").Value);
            Assert.Equal(new Rect(1, 2, 3, 4), profile.GetField<FieldRect>("Rect").Value);
            Assert.Equal("Tap", profile.GetField<FieldString>("String").Value);
            Assert.Equal(new Vector2(1, 2), profile.GetField<FieldVector2>("Vector2").Value);
            Assert.Equal(new Vector3(1, 2, 3), profile.GetField<FieldVector3>("Vector3").Value);
            Assert.Equal(new Vector4(1, 2, 3, 4), profile.GetField<FieldVector4>("Vector4").Value);
            Assert.Equal(2, profile.GetField<FieldPacksList>("Packs").Packs.Length);
        }

        [Fact]
        public void AnotherMajorVersionWipesTheSaves()
        {
            // Versions 1.2 and 1.7 share major version 1, so the saved Int of 7 survives. Version
            // 2 differs in major version, logs the warning checked below and brings Int back to 0.
            var manager = Wake("Tests/AllFields", 1.2f);
            manager.CurrentProfile.GetField<FieldInt>("Int").Value = 7;
            manager.Save();
            Restart(manager);

            manager = Wake("Tests/AllFields", 1.7f);
            Assert.Equal(7, manager.CurrentProfile.GetField<FieldInt>("Int").Value);
            Restart(manager);

            manager = Wake("Tests/AllFields", 2);
            Assert.Contains("Warning: Версии не совпадают.", Debug.Logged);
            Assert.Equal(0, manager.CurrentProfile.GetField<FieldInt>("Int").Value);
        }

        [Fact]
        public void ALevelRoundTripsThroughItsConverter()
        {
            // JsonConvert applies whatever converter FieldLevel declares. The test checks that the
            // name, bought flag, star count and custom field value survive.
            var level = new FieldLevel { Name = "1", IsBought = true, CountStars = 2, CustomFields = new[] { new FieldLevel.CustomField { Name = "time", Value = "12" } } };

            var copy = JsonConvert.DeserializeObject<FieldLevel>(JsonConvert.SerializeObject(level));

            Assert.Equal("1", copy.Name);
            Assert.True(copy.IsBought);
            Assert.Equal(2, copy.CountStars);
            Assert.Equal("12", copy.CustomFields[0].Value);
        }

        [Fact]
        public void ProfileAssistantReadsWritesAndSavesSkinsInTheDefaultProfile()
        {
            ProfilesManager manager = null;
            Host.Build(() =>
            {
                // The game's own manager prefab is used instead of Wake, and ProfileAssistant is
                // created alongside it so its Instance exists.
                manager = Object.Instantiate(Resources.Load<ProfilesManager>("Profiles/ProfilesManager"));
                Create<ProfileAssistant>();
            });
            manager.CurrentName = "Default";

            ProfileAssistant.Instance.CurrentItemSkinIndex = 3;
            ProfileAssistant.Instance.Dumbbell2ItemSkinUnlocked = true;
            // On a fresh save the witch skin is locked and the character index is 0.
            Assert.False(ProfileAssistant.Instance.WitchCharacterSkinUnlocked);
            ProfileAssistant.Instance.WitchCharacterSkinUnlocked = true;
            Assert.Equal(0, ProfileAssistant.Instance.CurrentCharacterSkinIndex);
            ProfileAssistant.Instance.CurrentCharacterSkinIndex = 20;
            // Save is never called before Restart, so the assistant's setters must store the
            // values for the reload to see them.
            Restart(manager);

            Host.Build(() =>
            {
                manager = Object.Instantiate(Resources.Load<ProfilesManager>("Profiles/ProfilesManager"));
                Create<ProfileAssistant>();
            });
            manager.CurrentName = "Default";
            Assert.True(ProfileAssistant.Instance.WitchCharacterSkinUnlocked);
            Assert.Equal(20, ProfileAssistant.Instance.CurrentCharacterSkinIndex);
            Assert.Equal(3, ProfileAssistant.Instance.CurrentItemSkinIndex);
            Assert.True(ProfileAssistant.Instance.Dumbbell2ItemSkinUnlocked);
        }
    }
}
