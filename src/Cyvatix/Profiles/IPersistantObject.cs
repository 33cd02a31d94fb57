/*
 * A contract for an object whose values are read and written by string key. Save and Load report
 * success as a bool, and Load takes a name.
 */
namespace Cyvatix.Profiles
{
    /// <summary>
    /// Сохраняемый объект.
    /// </summary>
    public interface IPersistantObject
    {
        object GetValue(string key);

        T GetValue<T>(string key);

        void SetValue(string key, object value);

        bool Save();

        bool Load(string name);
    }
}
