/*
 * Game-wide settings, stored like a profile in the inherited bundle, with two typed fields: the
 * version and the name of the current profile. Create builds defaults from a prefab's
 * BaseValueProvider components. Save writes three readable header lines (Version, TypeConverter,
 * CurrentProfile), an empty line and then the XML bundle to ProfilesManager.GetSettingsSavePath.
 * Load parses those headers and then replaces the bundle with the deserialized one.
 * ProfileManagerImpl creates, saves and loads the one instance it keeps.
 */
using System;
using UnityEngine;
using Cyvatix.Core;
using System.IO;

namespace Cyvatix.Profiles
{
    /// <summary>
    /// Настройки игры.
    /// </summary>
    public class Settings : PersistentObject
    {
        #region Constants

        const string VERSION_KEY = "version";
        const string CURRENT_PROFILE_NAME_KEY = "currentProfileName";

        #endregion Constants

        #region Properties

        /// <summary>
        /// Номер версии.
        /// </summary>
        public float Version
        {
            // Both properties work on m_bundle directly and skip the crypt lookup in
            // PersistentObject.GetValue/SetValue.
            get { return this.m_bundle.GetValue<float>(VERSION_KEY); }
            set { this.m_bundle.SetValue(VERSION_KEY, value); }
        }

        /// <summary>
        /// Текущий используемый профиль.
        /// </summary>
        public string CurrentProfileName
        {
            get { return this.m_bundle.GetValue<string>(CURRENT_PROFILE_NAME_KEY); }
            set { this.m_bundle.SetValue(CURRENT_PROFILE_NAME_KEY, value); }
        }

        #endregion Properties

        #region Methods
        public override bool Save()
        {
            string path = ProfilesManager.GetSettingsSavePath();

            // There is a single settings file, overwritten on every save.
            using (FileStream fileStream = new FileStream(
                path, FileMode.Create, FileAccess.Write))
            {
                using (StreamWriter writer = new StreamWriter(fileStream))
                {
                    using
                        (
                        XMLSerializerBasicTypes serializer =
                        new XMLSerializerBasicTypes(fileStream)
                        )
                    {
                        writer.WriteLine(
                            string.Format(
                                "Version: {0}",
                                this.Version));
                        writer.WriteLine(
                            string.Format(
                                "TypeConverter: {0}",
                                serializer.GetType().ToString()));
                        writer.WriteLine(
                            string.Format(
                                "CurrentProfile: {0}",
                                CurrentProfileName));
                        writer.WriteLine(string.Empty);
                        // This flush puts the header text into the FileStream before the
                        // serializer writes the XML to the same stream.
                        writer.Flush();
                        serializer.Serialize(this.m_bundle);
                    }
                }
            }
            return true;
        }
        public override bool Load(string name)
        {
            string path = ProfilesManager.GetSettingsSavePath();
            using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                using (StreamReader reader = new StreamReader(fileStream))
                {
                    string version = string.Empty;
                    string typeConverter = string.Empty;
                    string currentProfile = string.Empty;
                    while (!reader.EndOfStream)
                    {
                        var line = reader.ReadLine();
                        // Each header is taken from its first matching line only; later duplicates
                        // are ignored.
                        if (string.IsNullOrEmpty(version) &&
                            line.StartsWith("Version: "))
                        {
                            version = line.Substring(("Version: ").Length);
                        }
                        if (string.IsNullOrEmpty(typeConverter) &&
                            line.StartsWith("TypeConverter: "))
                        {
                            typeConverter = line.Substring
                                (("TypeConverter: ").Length);
                        }
                        if (string.IsNullOrEmpty(currentProfile) &&
                            line.StartsWith("CurrentProfile: "))
                        {
                            currentProfile = line.Substring(
                                ("CurrentProfile: ").Length);
                        }
                        // Scanning stops at a CurrentProfile line once Version and TypeConverter
                        // have both been found, which is the order Save writes them in.
                        if (string.IsNullOrEmpty(version) == false &&
                            string.IsNullOrEmpty(typeConverter) == false &&
                            line.StartsWith("CurrentProfile: "))
                        {
                            break;
                        }
                    }
                    if (string.IsNullOrEmpty(version) == false)
                    {
                        // Convert.ToSingle parses with the current culture, so "1.5" gives 1.5
                        // where the decimal separator is a dot.
                        this.Version = Convert.ToSingle(version);
                    }
                    if (string.IsNullOrEmpty(currentProfile) == false)
                    {
                        // An empty CurrentProfile header leaves the name as it was, because only
                        // non-empty values are copied.
                        CurrentProfileName = currentProfile;
                    }

                    reader.ReadLine();
                    reader.ReadLine();

                    using
                        (
                        XMLDeserializerBasicTypes deserializer =
                        new XMLDeserializerBasicTypes(reader)
                        )
                    {
                        object outObj;
                        deserializer.Deserialize(out outObj);

                        if (outObj is Bundle)
                        {
                            // Version and CurrentProfileName are stored in m_bundle, so after this
                            // assignment they read from the deserialized bundle, not from the
                            // header values set above.
                            this.m_bundle = outObj as Bundle;
                        }
                        else
                        { return false; }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Создает экземпляр настроек с использованием префаба.
        /// </summary>
        /// <param name="prefab"> Префаб с полями настроек. </param>
        /// <param name="version"> Номер версии. </param>
        /// <param name="currentProfileName"> Имя текущего профиля. </param>
        /// <returns></returns>
        public static Settings Create(GameObject prefab, float version, string currentProfileName)
        {
            var settings = new Settings();
            settings.Version = version;
            // An empty currentProfileName, as ProfileManagerImpl passes, means no profile is
            // selected.
            settings.CurrentProfileName = currentProfileName;

            var providers = prefab.GetComponents<BaseValueProvider>();

            // Provider values go through SetValue, and so through the crypt when the type has a
            // CryptAttribute.
            foreach (var provider in providers)
            { settings.SetValue(provider.Name, provider.GetValue()); }

            return settings;
        }

        #endregion Methods
    }
}
