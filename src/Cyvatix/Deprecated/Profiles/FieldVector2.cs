/*
 * A profile field component holding a Unity Vector2. Value replaces both components, while X and Y
 * change one. Each setter invokes OnChange with the whole vector when it treats the value as
 * changed.
 */
using Cyvatix.Core;
using Newtonsoft.Json;
using UnityEngine;

namespace Cyvatix.Deprecated.Profiles
{

    /// <summary>
    /// Поле вектора.
    /// Тип Vector2
    /// </summary>
    [JsonConverter(typeof(FieldVector2Converter))]
    public class FieldVector2 : FieldBase
    {

        #region Поля

        [SerializeField]
        private Vector2 m_value;

        /// <summary>
        /// Событие при изменении.
        /// </summary>
        public EventVector2 OnChange;

        #endregion

        #region Свойства

        /// <summary>
        /// Значение.
        /// </summary>
        public Vector2 Value
        {
            get
            {
                return m_value;
            }
            set
            {

                // Unity's Vector2 == treats vectors closer than about 1e-5 as equal. For example,
                // setting Value to (1, 1.000001) when it holds (1, 1) raises nothing and keeps the
                // old value.
                if (m_value == value)
                {
                    return;
                }
                m_value = value;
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
                return m_value.x;
            }
            // Unlike Value, X and Y use exact float comparison. Because m_value is a field,
            // assigning a component changes the stored struct in place.
            set
            {
                if (m_value.x == value)
                {
                    return;
                }
                m_value.x = value;
                OnChange.Invoke(m_value);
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
            set
            {
                if (m_value.y == value)
                {
                    return;
                }
                m_value.y = value;
                OnChange.Invoke(m_value);
            }
        }

        #endregion

        #region Методы

        #region Методы

        /// <summary>
        /// Returns a new FieldVector2Converter, which writes this field as {"x":..,"y":..}.
        /// </summary>
        public override FieldBaseConverter GetConverter()
        {
            return new FieldVector2Converter();
        }

        #endregion

        #endregion

    }

}
