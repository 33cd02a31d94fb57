/*
 * A Unity component that, on Awake, caches the FieldBase components on its own GameObject and
 * finds one by both name and type. When nothing matches, it logs an error naming the field, type
 * and profile, pauses the editor and returns null.
 */
namespace Cyvatix.Deprecated.Profiles
{
	public class Profile : UnityEngine.MonoBehaviour
	{
		private FieldBase[] m_fields = null;

		public T GetField<T>(string settingName) where T: FieldBase
		{
			// Проходимся по всем настройкам подразделения.
			foreach(FieldBase field in m_fields)
			{
				if((field.Name == settingName) && (field is T))
					return field as T;
			}

			string errMessage = string.Format (
				"Свойство '{0}' типа '{1}' в профиле '{2}' не найдено.",
				settingName,
				typeof (T).FullName,
				name
			);

			UnityEngine.Debug.LogError (errMessage);
			UnityEngine.Debug.Break();

			return null;
		}

		private void Awake()
		{
			m_fields = GetComponents<FieldBase>();
		}
	}
}
