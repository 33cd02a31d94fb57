/*
 * Keeps player profiles as child Profile objects of this singleton, with general settings held in
 * FieldBase components on the manager itself, and saves or loads both under the app's files
 * directory. In development builds and in the editor, files are indented JSON (.json) kept in a
 * folder tagged with the version; in other builds they are BSON, with .bin for the general file
 * and .prf for profiles. On awakening it wipes all files if the general file is missing or its
 * major version differs, then caches the fields and loads profiles before the general data. When a
 * file is missing on load, the current state is written in its place.
 */
namespace Cyvatix.Deprecated.Profiles
{
	[System.Runtime.InteropServices.ComVisible (false)]
	public class ProfilesManager : Core.SingletonGlobal<ProfilesManager>
	{
		[UnityEngine.SerializeField]
		private float m_version = 0;

		[UnityEngine.SerializeField]
		private string m_profilesDirectory = "profiles";

		#region Настройки загрузки и сохранения
		// Сохранение.
		[UnityEngine.SerializeField]
		public string m_saveFileName = "save";

		[UnityEngine.SerializeField]
		private Profile m_prefabProfile = null;
		#endregion

		private Profile m_currentProfile = null;
		/// <summary>
		/// Filled in OnAwaken from the FieldBase components on this GameObject; GetField searches
		/// it.
		/// </summary>
		private FieldBase[] m_fields = null;

		#region Properties
		public string Version
		{
			get { return m_version.ToString(); }
		}

		public Profile CurrentProfile
		{
			get { return m_currentProfile; }
		}

		public string CurrentName
		{
			get
			{
				if(m_currentProfile != null)
					return m_currentProfile.name;

				return null;
			}
			set
			{
				// The setter switches only when a child profile has exactly this name. Otherwise
				// the current profile stays and a warning is logged, except for a null or empty
				// name, which is ignored without a warning.
				Profile searchedProfile = GetProfile(value);

				if(searchedProfile != null)
				{
					m_currentProfile = searchedProfile;
				}
				else
				{
					if( !string.IsNullOrEmpty(value) )
						UnityEngine.Debug.LogWarning(
							string.Format("Не удалось установить текущим профиль с именем {0}.", value)
						);
				}
			}
		}

		public Profile[] AllProfiles
		{
			// Profiles are found through the hierarchy, so one that has been detached from this
			// transform no longer counts.
			get { return GetComponentsInChildren<Profile>(); }
		}
		#endregion

		#region Сохранение и загрузка профиля
		#region Сохранение
		public bool Save()
		{
			// The general file is written first; if that fails, the profiles are not written.
			if( ! SaveGeneral() )
				return false;

			if( ! SaveProfiles() )
				return false;

			return true;
		}

		public bool SaveGeneral()
		{
			string path = GetSavePath() + m_saveFileName;

			Newtonsoft.Json.JsonWriter writer;

			if(IsDebug())
			{
				path += ".json";
				writer = GetWriterJSON(path);
			}
			else
			{
				path += ".bin";
				writer = GetWriterBSON(path);
			}

			writer.Formatting = Newtonsoft.Json.Formatting.Indented;

			ManagerConverter converter = new ManagerConverter();
			converter.WriteJson(writer, this, new Newtonsoft.Json.JsonSerializer());

			writer.Close();

			return true;
		}
		#endregion

		#region Загрузка
		public bool LoadGeneral()
		{
			string path = GetSavePath() + m_saveFileName;

			Newtonsoft.Json.JsonReader reader;

			if(IsDebug())
			{
				path += ".json";
				reader = GetReaderJSON(path);
			}
			else
			{
				path += ".bin";
				reader = GetReaderBSON(path);
            }

			// No general file yet: one is written from the current state, and that result is
			// returned.
			if(reader == null)
				return SaveGeneral();

			ManagerConverter converter = new ManagerConverter();
			// The manager itself is passed as existingValue, and the returned object is not used
			// here.
			object obj = converter.ReadJson(reader, GetType(), this, new Newtonsoft.Json.JsonSerializer());

			reader.Close();

			return true;
		}
		#endregion
		#endregion

		#region Сохранение и загрузка данных
		#region Профили
		public bool SaveCurrentProfile()
		{
			if(CurrentProfile != null)
				return SaveProfile(m_currentProfile);
			
			UnityEngine.Debug.LogWarning("Текущий профиль не был задан.");
			return false;
		}

		public bool SaveProfiles()
		{
			// Stops at the first profile that fails to save, leaving the rest unwritten.
			Profile[] profiles = GetComponentsInChildren<Profile>();

			foreach(Profile profile in profiles)
			{
				if( ! SaveProfile(profile) )
					return false;
			}
			
			return true;
		}

		public bool LoadProfiles()
		{
			// Ищем все файлы профилей.
			string[] files = System.IO.Directory.GetFiles( GetProfilePath() );

			string extension = IsDebug() ? ".json" : ".prf";

			foreach(string profileFile in files)
			{
				// GetExtension includes the dot. For example, alice.prf is skipped in a debug
				// build, which reads only .json files.
				if( System.IO.Path.GetExtension(profileFile) != extension )
					continue;

				// Получаем имя профиля.
				string profileName = System.IO.Path.GetFileNameWithoutExtension(profileFile);

				// Создаём профиль.
				if( ! ProfileExists(profileName) )
					CreateProfile(profileName);
			}

			// Загружаем все профили.
			Profile[] profiles = GetComponentsInChildren<Profile>();

			foreach(Profile profile in profiles)
			{
				if( ! LoadProfile(profile) )
					return false;
			}

			return true;
		}

		public Profile GetProfile(string profileName)
		{
			// Returns the first child with that name; CreateProfile refuses duplicate names.
			Profile[] profiles = AllProfiles;
			foreach(Profile profile in profiles)
			{
				if(profile.name == profileName)
					return profile;
			}

			return null;
		}

		public bool CreateProfile(string profileName)
		{
			if(m_prefabProfile == null)
			{
				UnityEngine.Debug.LogError(
					string.Format("Невозможно создать профиль '{0}'. Префаб профиля не установлен.", profileName)
				);
				return false;
			}

			if(ProfileExists(profileName))
			{
				UnityEngine.Debug.LogWarning(
					string.Format("Профиль с заданным именем '{0}' уже существует.", profileName)
				);
				return false;
			}

			// The clone is parented under the manager so the hierarchy lookups find it, and its
			// name is also the base of its file name.
			Profile newProfile = (Profile) UnityEngine.Object.Instantiate(m_prefabProfile);
			newProfile.transform.parent = transform;
			newProfile.name = profileName;

			return true;
		}

		public bool DeleteProfile(string profileName)
		{
			Profile profile = GetProfile(profileName);
			if(profile == null)
				return false;

			// Destroy takes effect only later, so the profile is detached first; otherwise the
			// search below could still find it and pick it again as the current profile.
			profile.transform.parent = null;

			// Удаляем файл профиля.
			string extension = IsDebug() ? ".json" : ".prf";
			System.IO.File.Delete( GetProfilePath() + profile.name + extension );

			// Выбираем первый профиль как текущий, если удалили предыдущий текущий профиль.
			if(CurrentName == profileName)
			{
                Profile[] profiles = GetComponentsInChildren<Profile>();

				if(profiles.Length == 0)
				{
					m_currentProfile = null;
				}
				else
				{
					m_currentProfile = profiles[0];
				}

				// The general file is rewritten once the current profile has changed.
				SaveGeneral();
			}

			Destroy(profile.gameObject);

			return true;
		}

        public void DeleteAllProfiles()
        {
            // The profiles are read into an array before the loop, so deleting them does not
            // change what is being iterated.
            Profile[] profiles = AllProfiles;

            foreach(Profile profile in profiles)
            {
                DeleteProfile(profile.name);
            }
        }
		#endregion

		#region Общие настройки
		/// <summary>
		/// Same lookup as Profile.GetField, but over the manager's own fields, and a failure only
		/// logs a warning.
		/// </summary>
		public T GetField<T>(string settingName) where T: FieldBase
		{
			// Проходимся по всем настройкам подразделения.
			foreach(FieldBase field in m_fields)
			{
				if((field.Name == settingName) && (field is T))
					return field as T;
			}

			UnityEngine.Debug.LogWarning(
				string.Format("Общая настройка '{0}' типа {1} не найдена.", settingName, typeof (T).FullName)
			);

			return null;
		}
		#endregion
		#endregion

		public bool Load()
		{
			// Profiles load first; if any of them fails, the general file is not read.
			if( ! LoadProfiles() )
				return false;

			return LoadGeneral();
		}

		#region Служебные методы
		private bool ProfileExists(string profileName)
		{
			Profile[] profiles = AllProfiles;
			foreach(Profile profile in profiles)
			{
				if(profile.name == profileName)
					return true;
			}

			return false;
		}

		private string GetSavePath()
		{
			// Example: in debug with m_version 1.5, the path ".../files/" becomes
			// ".../files_d1.5/" once the trailing slash is removed and the suffix added.
			string path = "/data/data/" + UnityEngine.Application.bundleIdentifier + "/files/";

			if( IsDebug() )
			{
				path = path.Remove(path.Length - 1);
				path += "_d" + Version + "/";
			}

			// The directory is created on demand, so callers can write to it without checking.
			if( !System.IO.Directory.Exists(path) )
				System.IO.Directory.CreateDirectory(path);

			return path;
		}

		private string GetProfilePath()
		{
			string path = GetSavePath() + m_profilesDirectory + "/";
			if( !System.IO.Directory.Exists(path) )
				System.IO.Directory.CreateDirectory(path);

			return path;
		}

		private bool SaveProfile(Profile profile)
		{
			// The file name is the profile's GameObject name plus the extension for the current
			// mode.
			string path = GetProfilePath() + profile.name;

			Newtonsoft.Json.JsonWriter writer;

			if(IsDebug())
			{
				path += ".json";
				writer = GetWriterJSON(path);
			}
			else
			{
				path += ".prf";
				writer = GetWriterBSON(path);
			}

			if(writer == null)
				return false;

			writer.Formatting = Newtonsoft.Json.Formatting.Indented;

			Converter converter = new Converter();
			converter.WriteJson(writer, profile, new Newtonsoft.Json.JsonSerializer());

			writer.Close();

			return true;
		}

		private bool LoadProfile(Profile profile)
		{
			string path = GetProfilePath() + profile.name;

			Newtonsoft.Json.JsonReader reader;

			if(IsDebug())
			{
				path += ".json";
				reader = GetReaderJSON(path);
			}
			else
			{
				path += ".prf";
				reader = GetReaderBSON(path);
			}

			// A profile with no file yet gets one written from its current state.
			if(reader == null)
				return SaveProfile(profile);

			Converter converter = new Converter();
			// The converter fills the existing profile in place.
			converter.ReadJson(reader, profile.GetType(), profile, new Newtonsoft.Json.JsonSerializer());

			reader.Close();

			return true;
		}

		private bool IsDebug()
		{
			// Being in debug changes both the format and the folder, so switching between builds
			// and the editor reads a different set of files.
			return
				UnityEngine.Debug.isDebugBuild ||
				UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor ||
				UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor;
		}

		protected override void OnAwaken()
		{
			// When the general file is missing, CheckSave has already wiped the profile files and
			// the version check is skipped. The fields are cached before Load runs.
			if( CheckSave() )
				CheckVersion();

			m_fields = GetComponents<FieldBase>();

			Load();
		}

		private bool CheckVersion()
		{
			float version = GetVersion();

			// Example: stored 1.7 against m_version 1.2 gives floors 1 and 1, so saves are kept;
			// stored 0.9 against 1.0 gives 0 and 1, so every file is deleted.
			bool changedMajor = UnityEngine.Mathf.FloorToInt(version) != UnityEngine.Mathf.FloorToInt(m_version);
			if(changedMajor)
			{
				UnityEngine.Debug.LogWarning("Версии не совпадают.");
				DeleteAllFiles();
			}

			return !changedMajor;
		}

		private float GetVersion()
		{
			string path = GetSavePath() + m_saveFileName;

			Newtonsoft.Json.JsonReader reader;

			if( IsDebug() )
			{
				path += ".json";
				reader = GetReaderJSON(path);
			}
			else
			{
				path += ".bin";
				reader = GetReaderBSON(path);
			}

			if(reader == null)
				return m_version;

			Newtonsoft.Json.Linq.JObject obj =
				Newtonsoft.Json.Linq.JToken.ReadFrom(reader) as Newtonsoft.Json.Linq.JObject;

			reader.Close();

			Newtonsoft.Json.Linq.JToken token;
			// Expects a "save" object holding "version". When either key is missing, m_version - 1
			// is returned, whose floor is always one lower, which forces the wipe.
			if( ! obj.TryGetValue("save", out token) )
				return m_version - 1;

			obj = token as Newtonsoft.Json.Linq.JObject;

			if( ! obj.TryGetValue("version", out token) )
				return m_version - 1;

			return (float) token;
		}

		private bool CheckSave()
		{
			string extension = IsDebug() ? ".json" : ".bin";
			string path = GetSavePath() + m_saveFileName + extension;
			bool ret = System.IO.File.Exists(path);

			if( !ret )
				DeleteAllFiles();

			return ret;
		}

		private void DeleteAllFiles()
		{
			// Удаляем файлы профилей.
			string[] files = System.IO.Directory.GetFiles( GetProfilePath() );

			foreach(string file in files)
			{
				System.IO.File.Delete(file);
			}

			// Удаляем основной файл сохранения.
			string extension = IsDebug() ? ".json" : ".bin";
			string savePath = GetSavePath() + m_saveFileName + extension;
			System.IO.File.Delete(savePath);
		}

		private Newtonsoft.Json.Bson.BsonWriter GetWriterBSON(string path)
		{
			// FileMode.Create replaces any existing file, so each save rewrites the file
			// completely.
			System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write);

			if(stream == null)
				return null;
			
			return new Newtonsoft.Json.Bson.BsonWriter(stream);
		}

		private Newtonsoft.Json.JsonWriter GetWriterJSON(string path)
		{
			System.IO.StreamWriter writer = new System.IO.StreamWriter(path);

			if(writer == null)
				return null;

			return new Newtonsoft.Json.JsonTextWriter(writer);
		}

		private Newtonsoft.Json.JsonReader GetReaderJSON(string path)
		{
			// A missing file gives null, which callers take to mean nothing has been saved yet.
			if( ! System.IO.File.Exists(path) )
				return null;

			System.IO.StreamReader reader = new System.IO.StreamReader(path);
			return new Newtonsoft.Json.JsonTextReader(reader);
		}

		private Newtonsoft.Json.Bson.BsonReader GetReaderBSON(string path)
		{
			if( ! System.IO.File.Exists(path) )
				return null;

			System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			return new Newtonsoft.Json.Bson.BsonReader(stream);
		}
		#endregion
	}
}
