using UnityEngine;

namespace Cyvatix.Deprecated.Profiles
{

    /// <summary>
    /// Поле профиля: одно значение под ключом Name.
    /// </summary>
    public abstract class FieldBase : MonoBehaviour
    {

        [SerializeField]
        private string m_name;

        /// <summary>
        /// Ключ.
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
        }

        public abstract FieldBaseConverter GetConverter();

    }

}
