/*
 * Holds the in-memory state of the profile system: the Profile list, the current profile, the
 * shared Settings and the prefabs used to build defaults. Initialize must run first; until then
 * the create, delete, get, select and rename methods return false or null. Creating and selecting
 * change memory only, deleting and renaming also touch files, and the Save and Load methods write
 * and read the directory from GetSavePath. There each profile is a file named after it, and the
 * settings are the file "save". Settings.CurrentProfileName records the current profile so that
 * LoadAll can restore it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

namespace Cyvatix.Profiles
{
    public class ProfileManagerImpl
    {
        /// <summary>
        /// Reserved settings file name. A profile with this name would map to the same path, so
        /// CreateProfile and RenameProfile refuse it.
        /// </summary>
        const string settingsFileName = "save";

        #region Fields

        private Profile m_currentProfile;
        private GameObject m_defaultProfileFields;
        private GameObject m_defaultSettings;
        private float m_version;

        private Settings m_settings;

        /// <summary>
        /// Профили.
        /// </summary>
        List<Profile> m_profiles = new List<Profile>();

        bool m_isInit = false;

        #endregion Fields

        #region Methods
        public bool Initialize(GameObject settingsFields, GameObject defaultProfileFields, float version)
        {
            this.m_version = version;
            this.m_defaultProfileFields = defaultProfileFields;
            this.m_defaultSettings = settingsFields;

            // Initialize builds default settings from the prefab with no current profile and reads
            // nothing from disk, so LoadAll or LoadSettings is needed to restore saved data.
            this.m_settings = Settings.Create(settingsFields, version, string.Empty);

            this.IsInitialized = true;
            return this.IsInitialized;
        }
        #region IsInitialized

        /// <summary>
        ///  Инициализирован ли менеджер профилей.
        /// </summary>
        public bool IsInitialized
        {
            get { return this.m_isInit; }

            private set
            { this.m_isInit = value; }
        }

        #endregion IsInitialized

        #region Properties
        #region CurrentProfile

        /// <summary>
        /// Загруженный профиль.
        /// </summary>
        public Profile CurrentProfile
        {
            get { return this.m_currentProfile; }
        }

        #endregion CurrentProfile
        #region Settings

        /// <summary>
        /// Общие настройки.
        /// </summary>
        public Settings Settings
        {
            get { return m_settings; }
        } 

        #endregion Settings

        #endregion Properties

        #region Public - Profile manipulation
        public bool CreateProfile(string name)
        {
            // Менеджер профилей должен быть инициализирован.
            if (!this.IsInitialized) { return false; }

            /// Проверить - существует ли профиль с требуемым именем.
            var result = m_profiles.Find(t => { return t.Name == name; });
            // Names are compared with ==, so the check is exact and case-sensitive; the new
            // profile exists only in memory until it is saved.
            if (result != null || name == settingsFileName)
            { return false; }

            ///Создать новый профиль.
            Profile newProfile = Profile.Create(this.m_defaultProfileFields, name);
            m_profiles.Add(newProfile);
            return true;
        }

        public bool DeleteProfile(string name)
        {
            // Менеджер профилей должен быть инициализирован.
            if (!this.IsInitialized) { return false; }

            Profile result = GetProfile(name);
            if (result == null)
            { return false; }

            // Если удаляемый профиль является текущим,
            // то сбросить текущий профиль.
            if (result == this.m_currentProfile)
            {
                // Clearing the stored name as well as the reference stops a later LoadAll from
                // selecting the deleted profile once settings are saved.
                this.m_currentProfile = null;
                this.Settings.CurrentProfileName = string.Empty;
            }
            // Удаляем из коллекции.
            this.m_profiles.Remove(result);

            // Если файл существует - удаляем его
            string fileName = Path.Combine(this.GetSavePath(), name);
            // This is the same path as GetProfileSavePath(name), the one Profile.Save writes.
            if (File.Exists(fileName))
            { File.Delete(fileName); }

            return true;
        }

        public Profile GetProfile(string name)
        {
            // Менеджер профилей должен быть инициализирован.
            if (!this.IsInitialized) { return null; }

            /// Проверить - существует ли профиль с требуемым именем.
            Profile result = m_profiles.Find(t => { return t.Name == name; });

            return result;
        }

        public List<Profile> GetProfiles()
        {
            // Менеджер профилей должен быть инициализирован.
            if (!this.IsInitialized) { return null; }

            // The live list is returned, so changes made by the caller change the manager's own
            // list.
            return this.m_profiles;
        }

        public bool SetCurrentProfile(string name)
        {
            // Менеджер профилей должен быть инициализирован.
            if (!this.IsInitialized) { return false; }

            Profile result = GetProfile(name);
            if (result == null)
            { return false; }

            // The selection reaches disk only when the settings are saved.
            this.m_currentProfile = result;
            this.Settings.CurrentProfileName = result.Name;

            return true;
        }

        public bool RenameProfile(string name, string newName)
        {
            // Менеджер профилей должен быть инициализирован.
            if (!this.IsInitialized) { return false; }

            Profile result = GetProfile(name);
            // Fails if the old name is missing, the new name is already taken, or the new name is
            // the reserved settings name.
            if (result == null || GetProfile(newName) != null || newName == settingsFileName)
            { return false; }

            result.Name = newName;

            //Сохраняем переиминованый профиль и, если файл существует, удаляем старый
            string fileName = Path.Combine(this.GetSavePath(), name);
            // Save runs first, so the old file is deleted only after a file under the new name has
            // been written.
            if (this.SaveProfile(result) && File.Exists(fileName))
            { File.Delete(fileName); }

            // Settings still hold the old name, so selecting the profile again by its new name
            // updates CurrentProfileName.
            if (this.Settings.CurrentProfileName == name)
            {
                this.SetCurrentProfile(newName);
            }
            return true;
        }
        #endregion
        #region Save
        public bool SaveSettings()
        {
            return m_settings.Save();
        }

        public bool SaveCurrentProfile()
        {
            if (m_currentProfile == null)
            { return false; }

            return m_currentProfile.Save();
        }

        public bool SaveProfile(Profile profile)
        {
            return profile.Save();
        }

        public bool SaveProfile(string name)
        {
            var profile = GetProfile(name);
            if (profile != null)
            { return this.SaveProfile(profile); }

            Debug.LogError(
                string.Format("Не найден профиль {0}", name));
            return false;
        }

        public bool SaveAllProfiles()
        {
            // Stops at the first profile whose Save returns false, so later profiles are not
            // saved.
            foreach (var profile in this.m_profiles)
            {
                if (!this.SaveProfile(profile))
                {
                    return false;
                }
            }
            return true;
        }

        public bool SaveAll()
        {
            // Both are evaluated before the &&, so settings are saved even when a profile save
            // fails.
            bool profilesSaved = this.SaveAllProfiles();
            bool settingsSaved = this.SaveSettings();
            return profilesSaved && settingsSaved;
        }
        #endregion
        #region Load
        public bool LoadSettings()
        {
            string path = this.GetSettingsSavePath();

            // create default settings
            if (!File.Exists(path)) {
                // With no settings file yet, fresh defaults from the stored prefab and version
                // replace the current settings, and this counts as success.
                this.m_settings 
                    = 
                    Settings.Create(this.m_defaultSettings, this.m_version, string.Empty);
                return true;
            }
            // Otherwise the existing Settings object reloads itself in place, so Initialize must
            // have set m_settings.
            return m_settings.Load(settingsFileName);
        }

        public bool LoadProfile(string name)
        {
            var profile = GetProfile(name);
            bool res = false;
            if (profile == null)
            {
                // A profile not yet in memory is added to the list only when its load succeeds.
                profile = new Profile();
                res = profile.Load(name);
                if (res)
                { m_profiles.Add(profile); }
                return res;
            }

            // A profile already in the list reloads its own bundle in place and stays the same
            // object for holders such as CurrentProfile.
            res = profile.Load(name);
            return res;
        }

        public bool LoadAllProfiles()
        {
            // This reads every file in the save directory. Only the extensionless "save" file is
            // skipped, and any other file is treated as a profile.
            // A file that fails to load is passed over; the result is false, the others still load.
            bool result = true;
            string[] files = Directory.GetFiles(GetSavePath());
            foreach (var file in files) {
                // Example: a file ".../files/Alice" gives the profile name "Alice".
                var fileName = Path.GetFileNameWithoutExtension(file);

                if (fileName == settingsFileName) {
                    continue;
                }

                if(!this.LoadProfile(fileName)) {
                    result = false;
                }
            }
            return result;
        }

        public bool LoadAll()
        {
            // Settings load first so CurrentProfileName is known, and profiles load next so that
            // name can be found. The result of SetCurrentProfile is ignored; if no profile
            // matches, the current profile stays as it was.
            var settingsLoaded = this.LoadSettings();
            var profilesLoaded = this.LoadAllProfiles();
            this.SetCurrentProfile(m_settings.CurrentProfileName);
            return profilesLoaded && settingsLoaded;
        }
        #endregion
        #region Path
        public string GetProfileSavePath(string name)
        {
            return Path.Combine(this.GetSavePath(), name);
        }
        public string GetSettingsSavePath()
        {
            return Path.Combine(this.GetSavePath(), settingsFileName);
        }
        #endregion
        #region Private
        string GetSavePath()
        {
            // The save directory is "/data/data/", then the bundle identifier, then "/files/".
            return "/data/data/" + Application.bundleIdentifier + "/files/";
        }

        #endregion Private

        #endregion Methods
    }
}
