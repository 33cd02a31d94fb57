/*
 * A profile field component holding one string. The Value setter raises OnChange only when the new
 * string differs from the stored one.
 */
using Cyvatix.Core;
using Newtonsoft.Json;
using UnityEngine;

namespace Cyvatix.Deprecated.Profiles
{

    /// <summary>
    /// Поле строки.
    /// Тип string
    /// </summary>
    [JsonConverter(typeof(FieldStringConverter))]
    public class FieldString : FieldBase
    {

        #region Поля

        [SerializeField]
        private string m_value;

        /// <summary>
        /// Событие при изменении.
        /// </summary>
        public EventString OnChange;

        #endregion

        #region Свойства

        /// <summary>
        /// Значение.
        /// </summary>
        public string Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // String == compares contents, so assigning an equal string held in a different
                // instance raises nothing. Null to null also raises nothing.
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
        /// Returns a new FieldStringConverter, which writes the field as a bare JSON string.
        /// </summary>
        public override FieldBaseConverter GetConverter()
        {
            return new FieldStringConverter();
        }

        #endregion

        #endregion

    }

}
