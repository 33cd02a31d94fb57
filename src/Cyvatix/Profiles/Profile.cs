/*
 * Player profile saved as one file per profile. Its fields live in the inherited bundle, and
 * Create fills them from a prefab's BaseValueProvider components. Save and Load work on the path
 * from ProfilesManager.GetProfileSavePath, writing a text header line that names the serializer
 * and an empty line, then the XML from XMLSerializerBasicTypes. ProfileManagerImpl owns the
 * profile list and decides when these methods run.
 */
using System.IO;
using UnityEngine;
using Cyvatix.Core;

namespace Cyvatix.Profiles
{
    /// <summary>
    /// Профиль игрока.
    /// </summary>
    public class Profile : PersistentObject
    {
        #region Constants

        const string NAME_KEY = "name";

        #endregion Constants

        #region Properties

        /// <summary>
        /// Имя профиля.
        /// </summary>
        public string Name
        {
            // Name works on m_bundle directly under "name" and skips
            // PersistentObject.GetValue/SetValue, so it never goes through a crypt.
            get { return this.m_bundle.GetValue<string>(NAME_KEY); }
            set { this.m_bundle.SetValue(NAME_KEY, value); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Создает экземпляр профиля с использованием префаба.
        /// </summary>
        /// <param name="defaultPlayerFields"> Префаб с полями профиля. </param>
        /// <param name="name"> Используемое имя профиля.
        /// Если имя не указано или имя пустое, то имя префаба 
        /// будет использоваться как имя профиля. </param>
        /// <returns></returns>
        public static Profile Create(GameObject defaultPlayerFields, string name = "")
        {
            var profile = new Profile();
            // Example: with a prefab named "Default", Create(prefab) or Create(prefab, "") gives
            // Name "Default", while Create(prefab, "Ann") gives "Ann".
            if (!string.IsNullOrEmpty(name))
            { profile.Name = name; }
            else
            { profile.Name = defaultPlayerFields.name; }

            var providers = defaultPlayerFields.GetComponents<BaseValueProvider>();

            // Provider values go through SetValue, so they are encrypted whenever FindCrypt finds
            // a CryptAttribute on the type.
            foreach (var provider in providers)
            { profile.SetValue(provider.Name, provider.GetValue()); }

            return profile;
        }

        /// <summary>
        /// Переименовывает профиль.
        /// </summary>
        /// <param name="newName"> Новое имя профиля. </param>
        public void Rename(string newName)
        {
            // Only the in-memory name changes; ProfileManagerImpl.RenameProfile takes care of the
            // file saved under the old name.
            this.Name = newName;
        }

        public override bool Save()
        {
            string path = ProfilesManager.GetProfileSavePath(this.Name);

            // FileMode.Create truncates an existing file, so each save rewrites the whole file.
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
                                "Serializer: {0}",
                                serializer.GetType().ToString()));
                        writer.WriteLine(string.Empty);
                        // The writer buffers text and the serializer writes to the same
                        // FileStream, so this flush puts the header ahead of the XML.
                        writer.Flush();
                        serializer.Serialize(this.m_bundle);
                    }
                }
            }
            return true;
        }

        public override bool Load(string name)
        {
            // The path comes from the argument, not from Name; Name is then supplied by the loaded
            // bundle.
            string path = ProfilesManager.GetProfileSavePath(name);
            using (FileStream fileStream = new FileStream(
                path, FileMode.Open, FileAccess.Read))
            {
                using (StreamReader reader = new StreamReader(fileStream))
                {
                    while (!reader.EndOfStream)
                    {
                        var line = reader.ReadLine();
                        if (line.StartsWith("Serializer: "))
                        {
                            break;
                        }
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

                        // When the result is not a Bundle, false is returned and the current
                        // bundle is kept.
                        if (outObj is Bundle)
                        {
                            this.m_bundle = outObj as Bundle;
                        }
                        else
                        { return false; }
                    }
                }
            }
            return true;
        }

        #endregion Methods
    }
}
