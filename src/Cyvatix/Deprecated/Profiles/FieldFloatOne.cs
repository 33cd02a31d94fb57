using System;
using UnityEngine;
using Newtonsoft.Json;
using Cyvatix.Core;

namespace Cyvatix.Deprecated.Profiles
{

    /// <summary>
    /// Поле с размерностью [0;1].
    /// Тип float.
    /// </summary>
    [JsonConverter(typeof(FieldFloatOneConverter))]
    public class FieldFloatOne : FieldBase
    {

        #region Поля

        /// <summary>
        /// Range limits only the Inspector slider; values set from code are limited by the setter.
        /// </summary>
        [SerializeField]
        [Range(0, 1)]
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
                // Clamped to [0;1], so 1.5 is stored as 1 and -0.2 as 0. OnChange receives the
                // clamped value, and only when it differs from the stored one.
                value = Mathf.Clamp01(value);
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

        public override FieldBaseConverter GetConverter()
        {
            return new FieldFloatOneConverter();
        }

        #endregion

        #endregion

    }

}
