/*
 * A profile field that stores one Vector3 under its inherited Name. It raises OnChange only when
 * Value is set to a different vector, exposes the components read-only, and returns
 * FieldVector3Converter for JSON.
 */
using Cyvatix.Core;
using Newtonsoft.Json;
using UnityEngine;

namespace Cyvatix.Deprecated.Profiles
{

    /// <summary>
    /// Поле вектора.
    /// Тип Vector3
    /// </summary>
    [JsonConverter(typeof(FieldVector3Converter))]
    public class FieldVector3 : FieldBase
    {

        #region Поля

        [SerializeField]
        private Vector3 m_value;

        /// <summary>
        /// Событие при изменении.
        /// </summary>
        public EventVector3 OnChange;

        #endregion

        #region Свойства

        /// <summary>
        /// Значение.
        /// </summary>
        public Vector3 Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // Vector3's == is approximate, within a small tolerance. A change smaller than
                // that is neither stored nor announced.
                if (m_value == value)
                {
                    return;
                }
                m_value = value;
                // Raised after the store, so a handler that reads Value sees the new vector.
                OnChange.Invoke(m_value);
            }
        }
        /// <summary>
        /// Компонент x.
        /// </summary>
        public float X
        {
            get
            {
                // X, Y and Z are read-only. To change one axis, assign a whole new vector to Value
                // so that OnChange fires.
                return m_value.x;
            }
        }
        /// <summary>
        /// Компонент y.
        /// </summary>
        public float Y
        {
            get
            {
                return m_value.y;
            }
        }

        /// <summary>
        /// Компонент z.
        /// </summary>
        public float Z
        {
            get
            {
                return m_value.z;
            }
        }

        #endregion

        #region Методы

        #region Методы

        public override FieldBaseConverter GetConverter()
        {
            // Each call creates a new converter.
            return new FieldVector3Converter();
        }

        #endregion

        #endregion

    }

}
