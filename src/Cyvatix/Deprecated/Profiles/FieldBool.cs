/*
 * A profile field component holding one bool. The Value setter stores a new value and invokes
 * OnChange with it only when it differs from the stored one, so assigning the same value raises
 * nothing.
 */
using Cyvatix.Core;
using Newtonsoft.Json;
using UnityEngine;

namespace Cyvatix.Deprecated.Profiles
{

    /// <summary>
    /// Поле профиля.
    /// Тип bool
    /// </summary>
    [JsonConverter(typeof(FieldBoolConverter))]
    public class FieldBool : FieldBase
    {

        #region Поля

        [SerializeField]
        private bool m_value;

        /// <summary>
        /// Событие при изменении.
        /// </summary>
        public EventBool OnChange;

        #endregion

        #region Свойства

        /// <summary>
        /// Значение.
        /// </summary>
        public bool Value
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
        /// Called by the profile and save converters to pick this field's writer and reader; each
        /// call returns a new FieldBoolConverter.
        /// </summary>
        public override FieldBaseConverter GetConverter()
        {
            return new FieldBoolConverter();
        }

        #endregion

        #endregion

    }

}
