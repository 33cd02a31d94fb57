/*
 * ScriptableObject holding two lists of Key and Value string pairs, which the tooltips describe as
 * achievement aliases and leaderboard aliases. Both lists are hidden from the default inspector
 * and exposed by reference through read-only properties, so callers can change their contents.
 */
using System.Collections.Generic;
using Cyvatix.Core;
using UnityEngine;

namespace Cyvatix.WebServices
{
	public class AppleGameCenterSettings : ScriptableObject
	{
        #region Variables
        /// <summary>
        /// Serializable pair whose Key and Value are read-only from code: the properties have no
        /// setters, and both fields start empty.
        /// </summary>
        [System.Serializable]
        public class KeyValue
        {
            [SerializeField]
            [TooltipAttribute("Ключ.")]
            private string m_key = string.Empty;

            [SerializeField]
            [TooltipAttribute("Значение.")]
            private string m_value = string.Empty;

            public string Key
            {
                get
                {
                    return m_key;
                }
            }

            public string Value
            {
                get
                {
                    return m_value;
                }
            }
        }

        [SerializeField]
        [HideInInspector]
        [TooltipAttribute("Список псевдонимов достижений.")]
        private List<KeyValue> m_achievementAliases = new List<KeyValue>();

        [SerializeField]
        [HideInInspector]
        [TooltipAttribute("Список псевдонимов таблиц.")]
        private List<KeyValue> m_leaderboardAliases = new List<KeyValue>();
        #endregion

        #region Properties
        public List<KeyValue> AchievementAliases
        {
            get
            {
                return m_achievementAliases;
            }
        }

        public List<KeyValue> LeaderboardAliases
        {
            get
            {
                return m_leaderboardAliases;
            }
        }
        #endregion
    } 
}
