/*
 * Asset type, creatable from the Cyvatix create menu, that holds the Chartboost app ID, the app
 * signature and two alias-to-location lists, one for interstitials and one for videos.
 * ChartboostAdsObject is the serializable entry that pairs an alias with a location string.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Cyvatix.Chartboost
{
    [CreateAssetMenu(fileName = "ChartboostSettings", menuName = "Cyvatix/ChartboostSettings")]
    public class ChartboostSettings : ScriptableObject
    {
        #region Variables
        /// <summary>
        /// The fields start as empty strings and empty lists rather than null.
        /// </summary>
        [SerializeField]
        private string m_appID = string.Empty;

        [SerializeField]
        private string m_appSignature = string.Empty;

        [SerializeField]
        private List<ChartboostAdsObject> m_interstitials = new List<ChartboostAdsObject>();

        [SerializeField]
        private List<ChartboostAdsObject> m_videos = new List<ChartboostAdsObject>();
        #endregion

        #region Properties
        public string AppID
        {
            get
            {
                return m_appID;
            }
        }

        public string AppSignature
        {
            get
            {
                return m_appSignature;
            }
        }

        /// <summary>
        /// Returns the serialized list itself, so callers that add or remove entries change the
        /// asset's data at runtime; Videos behaves the same way.
        /// </summary>
        public List<ChartboostAdsObject> Interstitials
        {
            get
            {
                return m_interstitials;
            }
        }

        public List<ChartboostAdsObject> Videos
        {
            get
            {
                return m_videos;
            }
        }
        #endregion
    }

    /// <summary>
    /// Unlike the settings fields, alias and location have public setters, so entries can also be
    /// edited from code.
    /// </summary>
    [System.Serializable]
    public class ChartboostAdsObject
    {
        #region Variables
        [SerializeField]
        private string m_alias = string.Empty;

        [SerializeField]
        private string m_location = string.Empty;
        #endregion

        #region Properties
        public string Alias
        {
            get
            {
                return m_alias;
            }
            set
            {
                m_alias = value;
            }
        }

        public string Location
        {
            get
            {
                return m_location;
            }
            set
            {
                m_location = value;
            }
        }
        #endregion
    }
}
