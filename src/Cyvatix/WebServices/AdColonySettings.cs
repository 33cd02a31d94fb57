/*
 * Stores the AdColony app ID and a list of video entries for the wrapper. When the wrapper
 * connects, the zone ID of every entry is passed to the SDK in list order. Later load, show and
 * availability calls find an entry by its alias.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Cyvatix.WebServices
{
    public class AdColonySettings : ScriptableObject
    {
        [SerializeField, Tooltip("Идентификатор приложения.")]
        string m_appID = string.Empty;

        [SerializeField, Tooltip("Список полноэкранной рекламы.")]
        List<Video> m_videos = new List<Video>();


        public string AppID
        {
            get
            {
                return m_appID;
            }
        }

        public List<Video> Videos
        {
            get
            {
                return m_videos;
            }
        }


        /// <summary>
        /// Entry looked up with List.Find by Alias, so when aliases repeat only the first matching
        /// entry is used. V4VC decides whether a show goes through ShowV4VC or ShowVideoAd.
        /// </summary>
        [System.Serializable]
        public class Video
        {
            [SerializeField, Tooltip("Флаг - Videos-For-Virtual-Currency (V4VC).")]
            bool m_V4VC;

            [SerializeField, Tooltip("Псевдоним.")]
            string m_alias = string.Empty;

            [SerializeField, Tooltip("Идентификатор зоны.")]
            string m_zoneId = string.Empty;

            public string Alias
            {
                get
                {
                    return m_alias;
                }
            }

            public string ZoneId
            {
                get
                {
                    return m_zoneId;
                }
            }

            public bool V4VC
            {
                get
                {
                    return m_V4VC;
                }
            }
        }
    }
}
