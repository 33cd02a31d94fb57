/*
 * A profile field component holding one int. The Value setter raises OnChange with the new value
 * only when it differs from the stored one.
 */
using UnityEngine;
using Newtonsoft.Json;
using Cyvatix.Core;

namespace Cyvatix.Deprecated.Profiles
{
    /// <summary>
    /// Поле номера.
    /// Тип int
    /// </summary>
    [JsonConverter(typeof(FieldIntConverter))]
    public class FieldInt : FieldBase
    {

        #region Поля

        [SerializeField]
        private int m_value;

        /// <summary>
        /// Событие при изменении.
        /// </summary>
        public EventInt OnChange;

        #endregion

        #region Свойства

        /// <summary>
        /// Значение.
        /// </summary>
        public int Value
        {
            get
            {
                return m_value;
            }
            set
            {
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
        /// Each call returns a new FieldIntConverter. The Converter and ManagerConverter classes
        /// use it to write and read this field's JSON value.
        /// </summary>
        public override FieldBaseConverter GetConverter()
        {
            return new FieldIntConverter();
        }

        #endregion

        #endregion

    }

}
