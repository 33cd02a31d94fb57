/*
 * Holds Google Play Games alias tables as an asset: two lists of key/value string pairs, one for
 * leaderboards and one for achievements.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Cyvatix.WebServices {
  public class GooglePlayGamesSettings : ScriptableObject {
    /// <summary>
    /// Marked Serializable so Unity can store the pairs inside the asset's lists; both strings
    /// default to empty and code can only read them.
    /// </summary>
    [Serializable]
    public class KeyValue {

      #region Variables fields

      [SerializeField, Tooltip("Ключ.")]
      string m_key = string.Empty;

      [SerializeField, Tooltip("Значение.")]
      string m_value = string.Empty;

      #endregion

      #region Properties

      public string Key {
        get { return m_key; }
      }

      public string Value {
        get { return m_value; }
      }

      #endregion
    }

    #region Variables fields

    [HideInInspector, SerializeField, Tooltip("Список псевдонимов таблиц.")]
    List<KeyValue> m_leaderboardAliases = new List<KeyValue>();

    [SerializeField, HideInInspector, Tooltip("Список псевдонимов достижений.")]
    List<KeyValue> m_achievementAliases = new List<KeyValue>();

    #endregion

    #region Properties

    /// <summary>
    /// Returns the list itself, so callers that add or remove entries change the asset's data.
    /// </summary>
    public List<KeyValue> AchievementAliases {
      get { return m_achievementAliases; }
    }

    public List<KeyValue> LeaderboardAliases {
      get { return m_leaderboardAliases; }
    }

    #endregion
  }
}
