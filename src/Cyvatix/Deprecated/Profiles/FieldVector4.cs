/*
 * A profile field that stores one Vector4 under its inherited Name. Setting Value to a different
 * vector stores it and raises OnChange. The four components are read-only, and GetConverter
 * returns FieldVector4Converter for JSON.
 */
using Cyvatix.Core;
using Newtonsoft.Json;
using UnityEngine;

namespace Cyvatix.Deprecated.Profiles
{

    /// <summary>
    /// Поле вектора.
    /// Тип Vector4
    /// </summary>
    [JsonConverter(typeof(FieldVector4Converter))]
    public class FieldVector4 : FieldBase
    {

        #region Поля

        [SerializeField]
        private Vector4 m_value;

        /// <summary>
        /// Событие при изменении.
        /// </summary>
        public EventVector4 OnChange;

        #endregion

        #region Свойства

        /// <summary>
        /// Значение.
        /// </summary>
        public Vector4 Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // Vector4's == is approximate, within a small tolerance. A near-equal vector is
                // neither stored nor announced.
                if (m_value == value)
                {
                    return;
                }
                m_value = value;
                // Invoked after m_value is updated, so listeners and Value agree.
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
                // The component getters copy from m_value; there are no setters. Changing one axis
                // means assigning a new Vector4 to Value.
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

        /// <summary>
        /// Компонент w.
        /// </summary>
        public float W
        {
            get
            {
                // W is the fourth component, which FieldVector3 lacks.
                return m_value.w;
            }
        }

        #endregion

        #region Методы

        #region Методы

        public override FieldBaseConverter GetConverter()
        {
            // Each call creates a new converter.
            return new FieldVector4Converter();
        }

        #endregion

        #endregion

    }

}
