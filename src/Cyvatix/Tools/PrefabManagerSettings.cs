/*
 * An asset holding the list of alias-to-prefab pairs that PrefabManagerImpl searches by name. The
 * code exposes no setters, so entries come from Unity serialization of assets made from the Create
 * Asset menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cyvatix.Tools
{

    /// <summary>
    /// Настройки менеджера префабов.
    /// </summary>
    [CreateAssetMenu(
        fileName = "PrefabManagerSettings",
        menuName = "Cyvatix/Tools/PrefabManagerSettings")]
    public class PrefabManagerSettings : ScriptableObject
    {

        #region Поля

        /// <summary>
        /// HideInInspector keeps the list out of the default Inspector, while SerializeField still
        /// saves it with the asset.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private List<Prefab> m_prefabs = new List<Prefab>();

        #endregion

        #region Свойства

        /// <summary>
        /// Returns the stored list itself, so adding or removing entries through it changes what
        /// PrefabManager finds.
        /// </summary>
        public List<Prefab> Prefabs
        {
            get
            {
                return m_prefabs;
            }
        }

        #endregion

        #region Классы 

        /// <summary>
        /// Описание префаба.
        /// </summary>
        [Serializable()]
        public class Prefab
        {

            #region Поля

            [SerializeField]
            private string m_name;
            [SerializeField]
            private GameObject m_gameObject;

            #endregion

            #region Свойства

            /// <summary>
            /// Некий псевдоним.
            /// </summary>
            public string Name
            {
                // This is the alias matched against the name passed to PrefabManager.Create.
                // Duplicate aliases resolve to the first entry.
                get
                {
                    return m_name;
                }
            }
            /// <summary>
            /// Связанный префаб.
            /// </summary>
            public GameObject GameObject
            {
                get
                {
                    return m_gameObject;
                }
            }

            #endregion

        }
        #endregion

    }

}
