/*
 * Walks the newer profile API through creation, saving, loading by a separate manager instance,
 * renaming and deletion. ProfilesManager is static and shared across tests, so the initialiser is
 * built only when it has not run yet. A second ProfileManagerImpl set up with the same field
 * prefabs and version reads the files the static manager wrote, which checks what was saved.
 */
using System.Collections.Generic;
using System.IO;
using Cyvatix.Profiles;
using UnityEngine;
using Xunit;

namespace Game.Tests.Profiles
{
    public class ProfilesTests : EngineTest
    {
        [Fact]
        public void ProfilesAreCreatedSavedLoadedRenamedAndDeleted()
        {
            // Nothing in Cyvatix.Profiles creates the save folder.
            Directory.CreateDirectory(DataFolder + "/files");
            var player = (GameObject)Resources.Load("Tests/PlayerFields");
            var common = (GameObject)Resources.Load("Tests/CommonFields");
            // Static state persists between tests in one process, so a second initialiser is not
            // built.
            if (!ProfilesManager.IsInitialized)
            {
                Host.Build(() =>
                {
                    var initialiser = Create<ProfileInitialiser>();
                    Host.Set(initialiser, "defaultPlayerFields", player);
                    Host.Set(initialiser, "commonFields", common);
                    Host.Set(initialiser, "version", 1.5f);
                });
            }
            Assert.True(ProfilesManager.IsInitialized);

            Assert.True(ProfilesManager.CreateProfile("Alice"));
            // Creating a profile under a name that already exists fails.
            Assert.False(ProfilesManager.CreateProfile("Alice"));
            Assert.True(ProfilesManager.SetCurrentProfile("Alice"));
            ProfilesManager.CurrentProfile.SetValue("points", 25);
            Assert.True(ProfilesManager.SaveAll());

            // sound, skins and place are never set here, so the values checked below come from the
            // common and player field prefabs.
            var fresh = new ProfileManagerImpl();
            fresh.Initialize(common, player, 1.5f);
            Assert.True(fresh.LoadAll());
            Assert.Equal("Alice", fresh.Settings.CurrentProfileName);
            Assert.Equal(1.5f, fresh.Settings.Version);
            Assert.True(fresh.Settings.GetValue<bool>("sound"));
            Assert.Equal(25, fresh.CurrentProfile.GetValue<int>("points"));
            Assert.Equal(new List<string> { "Default" }, fresh.CurrentProfile.GetValue<List<string>>("skins"));
            Assert.Equal(new Vector3(1, 2, 3), fresh.CurrentProfile.GetValue<Vector3>("place"));

            Assert.True(ProfilesManager.CreateProfile("Carol"));
            // Renaming onto an existing name fails. A successful rename moves the save file and
            // updates the current profile name in the settings.
            Assert.False(ProfilesManager.RenameProfile("Alice", "Carol"));
            Assert.True(ProfilesManager.RenameProfile("Alice", "Bob"));
            Assert.False(File.Exists(ProfilesManager.GetProfileSavePath("Alice")));
            Assert.True(File.Exists(ProfilesManager.GetProfileSavePath("Bob")));
            Assert.Equal("Bob", ProfilesManager.Settings.CurrentProfileName);

            // Deleting the current profile clears CurrentProfile, removes its file and drops it
            // from lookup.
            Assert.True(ProfilesManager.DeleteProfile("Bob"));
            Assert.Null(ProfilesManager.CurrentProfile);
            Assert.False(File.Exists(ProfilesManager.GetProfileSavePath("Bob")));
            Assert.Null(ProfilesManager.GetProfile("Bob"));
        }
    }
}
