/*
 * A profile field component recording tutorial progress: an overall IsOver flag and a list of
 * named steps, each with its own IsOver. The field's setters invoke OnChange with the whole field.
 * Steps themselves raise nothing, so changes made inside a step go unannounced.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Cyvatix.Deprecated.Profiles
{

    /// <summary>
    /// Поле прохождения обучения.
    /// </summary>
    [JsonConverter(typeof(FieldTutorialConverter))]
    public class FieldTutorial : FieldBase
    {

        #region Поля

        [SerializeField]
        private bool m_isOver;

        /// <summary>
        /// The list starts empty rather than null, so Steps can be enumerated before anything is
        /// assigned.
        /// </summary>
        [SerializeField]
        private List<FieldTutorialStep> m_steps = new List<FieldTutorialStep>();

        /// <summary>
        /// Created here, so the IsOver and Steps setters can invoke it without a null check.
        /// </summary>
        public FieldTutorialEvent OnChange = new FieldTutorialEvent();

        #endregion

        #region Свойства

        public bool IsOver
        {
            get
            {
                return m_isOver;
            }
            set
            {
                if (m_isOver != value)
                {
                    m_isOver = value;
                    OnChange.Invoke(this);
                }
            }
        }

        public List<FieldTutorialStep> Steps
        {
            get
            {
                return m_steps;
            }
            set
            {
                // This compares references. Changing the returned list in place raises nothing,
                // and assigning a new list with equal contents still raises OnChange.
                if (m_steps != value)
                {
                    m_steps = value;
                    OnChange.Invoke(this);
                }
            }
        }

        #endregion

        #region Методы

        #region Методы

        public override FieldBaseConverter GetConverter()
        {
            return new FieldTutorialConverter();
        }

        #endregion

        #endregion

        #region Классы

        /// <summary>
        /// A plain serializable step record. Its setters only store values and notify nobody.
        /// </summary>
        [Serializable()]
        public class FieldTutorialStep
        {

            #region Поля

            [SerializeField]
            private bool m_isOver;

            [SerializeField]
            private string m_name = string.Empty;

            #endregion

            #region Свойства

            public string Name
            {
                get
                {
                    return m_name;
                }
                set
                {
                    m_name = value;
                }
            }

            public bool IsOver
            {
                get
                {
                    return m_isOver;
                }
                set
                {
                    m_isOver = value;
                }
            }

            #endregion

        }

        /// <summary>
        /// A concrete subclass of the generic UnityEvent, marked [Serializable] so the OnChange
        /// field can be serialized.
        /// </summary>
        [Serializable()]
        public class FieldTutorialEvent : UnityEvent<FieldTutorial>
        {
        }

        #endregion

    }

}
