/*
 * A profile field component holding a Unity Rect. Value replaces the whole rectangle, while X, Y,
 * Width and Height each change one component. Every setter invokes OnChange with the whole Rect,
 * and only when the value it sets actually differs.
 */
using Cyvatix.Core;
using Newtonsoft.Json;
using UnityEngine;

namespace Cyvatix.Deprecated.Profiles
{

    /// <summary>
    /// Поле прямоугольника.
    /// Тип Rect.
    /// </summary>
    [JsonConverter(typeof(FieldRectConverter))]
    public class FieldRect : FieldBase
    {
        #region Поля

        [SerializeField]
        private Rect m_value;

        /// <summary>
        /// Событие при изменении.
        /// </summary>
        public EventRect OnChange;

        #endregion

        #region Свойства

        /// <summary>
        /// Значение.
        /// </summary>
        public Rect Value
        {
            get
            {
                return m_value;
            }
            set
            {

                // Rect equality compares x, y, width and height exactly, so any component change
                // raises OnChange once.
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
            // m_value is a field, so assigning its x changes the stored Rect in place. Setting X,
            // Y, Width and Height in turn can raise OnChange up to four times, each call passing
            // the partly updated rectangle; setting Value raises it at most once.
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
        /// <summary>
        /// Ширина.
        /// </summary>
        public float Width
        {
            get
            {
                return m_value.width;
            }
            set
            {
                if (m_value.width == value)
                {
                    return;
                }
                m_value.width = value;
                OnChange.Invoke(m_value);
            }
        }
        /// <summary>
        /// Высота.
        /// </summary>
        public float Height
        {
            get
            {
                return m_value.height;
            }
            set
            {
                if (m_value.height == value)
                {
                    return;
                }
                m_value.height = value;
                OnChange.Invoke(m_value);
            }
        }

        #endregion

        #region Методы

        #region Методы

        /// <summary>
        /// Returns a new FieldRectConverter, which writes this field as an object with x, y, width
        /// and height keys.
        /// </summary>
        public override FieldBaseConverter GetConverter()
        {
            return new FieldRectConverter();
        }

        #endregion

        #endregion

    }

}
