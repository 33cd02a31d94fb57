/*
 * A profile field component holding one float. Value raises OnChange only when the new value
 * differs from the stored one.
 */
using UnityEngine;
using Newtonsoft.Json;
using Cyvatix.Core;

namespace Cyvatix.Deprecated.Profiles
{
    /// <summary>
    /// Поле номера.
    /// Тип float
    /// </summary>
    [JsonConverter(typeof(FieldFloatConverter))]
    public class FieldFloat : FieldBase
    {

        #region Поля

        [SerializeField]
        private float m_value;

        /// <summary>
        /// Событие при изменении.
        /// </summary>
        public EventFloat OnChange;

        #endregion

        #region Свойства

        /// <summary>
        /// Значение.
        /// </summary>
        public float Value
        {
            get
            {
                return m_value;
            }
            set
            {

                // The comparison is exact float equality, so even a difference in the last bit
                // counts as a change and raises OnChange.
                if (m_value == value)
                {
                    return;
                }
                m_value = value;
                OnChange.Invoke(m_value);
            }
        }

        #endregion

        #region Методы

        #region Методы

        /// <summary>
        /// Gives the converters a new FieldFloatConverter, which reads and writes this field as a
        /// bare JSON number.
        /// </summary>
        public override FieldBaseConverter GetConverter()
        {
            return new FieldFloatConverter();
        }

        #endregion

        #endregion

    }

}
