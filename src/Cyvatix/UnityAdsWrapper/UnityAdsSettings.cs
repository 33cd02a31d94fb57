/*
 * Holds Unity Ads configuration as an asset created from the editor menu: a game id and a list of
 * video entries. Each entry pairs an alias with a zone id, and the fields are read-only through
 * properties.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cyvatix.Core;

namespace Cyvatix.UnityAdsWrapper
{
    [CreateAssetMenu(fileName ="UnityAdsSettings", menuName ="Cyvatix/UnityAdsSettings")]
    public class UnityAdsSettings: ScriptableObject
    {
        #region Fields
        [SerializeField] string m_gameId = string.Empty;
        /// <summary>
        /// Starts empty rather than null, so readers of Videos get a list even before any entries
        /// are added in the editor.
        /// </summary>
        [SerializeField] List<Video> m_videos = new List<Video>();
        #endregion

        #region Properties
        public string GameId { get { return m_gameId; } }
        public List<Video> Videos { get { return m_videos; } }
        #endregion


        #region Entity

        /// <summary>
        /// Serializable so the entries show and save inside the asset; both strings default to
        /// empty.
        /// </summary>
        [Serializable] public class Video
        {
            #region Fields
            [SerializeField] string m_alias = string.Empty;
            [SerializeField] string m_zoneId = string.Empty;
            #endregion

            #region Properties
            public string Alias { get { return m_alias; } }
            public string ZoneId { get { return m_zoneId; } }
            #endregion
        }

        #endregion
        #region PUBLIC_METHODS

        #endregion

        #region PRIVATE_METHODS

        #endregion
    }
}
