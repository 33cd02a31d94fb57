/*
 * Static entry point to the profile system. Every member forwards to the ProfileManagerImpl
 * returned by Cyvatix.Core.Singleton, so that class's rules and return values apply unchanged.
 * ProfileInitialiser calls Initialize and checks IsInitialized, and Profile and Settings ask this
 * class for their file paths during Save and Load.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Cyvatix.Profiles
{
    public static class ProfilesManager
    {
        #region Properties

        private static ProfileManagerImpl Instance
        {
            get { return Cyvatix.Core.Singleton<ProfileManagerImpl>.Instance; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Инициализирует менеджер профилей.
        /// </summary>
        /// <param name="commonFields"> Поля общие для всех профилей </param>
        /// <param name="defaultPlayerFields"> Поля по умолчанию для
        /// вновь создаваемого профиля. </param>
        /// <param name="version"> Версия для совместимости </param>
        /// <returns></returns>
        public static bool Initialize(
            GameObject commonFields,
            GameObject defaultPlayerFields,
            float version)
        {
            // Returns true after storing the prefabs and building default settings; saved data is
            // read only by the Load methods.
            return Instance.Initialize(commonFields, defaultPlayerFields, version);
        }

        #endregion Methods

        #region Properties
        #region IsInitialized

        public static bool IsInitialized
        {
            get { return Instance.IsInitialized; }
        }

        #endregion IsInitialized

        #region CurrentProfile

        /// <summary>
        /// Null until SetCurrentProfile or LoadAll selects a profile, and null again after the
        /// current profile is deleted.
        /// </summary>
        public static Profile CurrentProfile
        {
            get { return Instance.CurrentProfile; }
        }

        #endregion CurrentProfile
        #region Settings

        public static Settings Settings
        {
            // Null before Initialize.
            get { return Instance.Settings; }
        }

        #endregion Settings

        #endregion Properties

        #region Methods

        public static bool CreateProfile(string name)
        {
            return Instance.CreateProfile(name);
        }

        public static bool DeleteProfile(string name)
        {
            return Instance.DeleteProfile(name);
        }

        public static Profile GetProfile(string name)
        {
            return Instance.GetProfile(name);
        }

        public static List<Profile> GetProfiles()
        {
            // Null before Initialize; after that, the manager's own list rather than a copy.
            return Instance.GetProfiles();
        }

        public static bool SetCurrentProfile(string name)
        {
            return Instance.SetCurrentProfile(name);
        }

        public static bool RenameProfile(string name, string newName)
        {
            // Also saves the renamed profile and deletes the file under the old name.
            return Instance.RenameProfile(name, newName);
        }

        public static bool SaveSettings()
        {
            return Instance.SaveSettings();
        }

        public static bool SaveProfile(string name)
        {
            return Instance.SaveProfile(name);
        }

        public static bool SaveProfile(Profile profile)
        {
            return Instance.SaveProfile(profile);
        }

        public static bool SaveCurrentProfile()
        {
            return Instance.SaveCurrentProfile();
        }

        public static bool SaveAllProfiles()
        {
            return Instance.SaveAllProfiles();
        }

        public static bool SaveAll()
        {
            // Saves every profile, then the settings, and returns true only if both succeed.
            return Instance.SaveAll();
        }

        public static bool LoadSettings()
        {
            return Instance.LoadSettings();
        }

        public static bool LoadProfile(string name)
        {
            return Instance.LoadProfile(name);
        }

        public static bool LoadAllProfiles()
        {
            return Instance.LoadAllProfiles();
        }

        public static bool LoadAll()
        {
            // Loads the settings, then every profile file, then restores the current profile
            // recorded in the settings.
            return Instance.LoadAll();
        }

        public static string GetProfileSavePath(string name)
        {
            // Profile.Save and Profile.Load use this same path, so a profile named "save" would
            // collide with GetSettingsSavePath.
            return Instance.GetProfileSavePath(name);
        }

        public static string GetSettingsSavePath()
        {
            return Instance.GetSettingsSavePath();
        }

        #endregion Methods
    }
}
