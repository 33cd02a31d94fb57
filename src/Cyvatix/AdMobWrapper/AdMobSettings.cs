/*
 * Holds the AdMob ad configuration as an editable asset, created from the Cyvatix/AdMobSettings
 * entry of the asset menu. It keeps two serialised lists, one of banner entries and one of
 * interstitial entries, each pairing an alias with an ad unit ID; banners also carry a layout and
 * a size. The properties hand out the lists themselves rather than copies, so code that adds or
 * removes entries changes the loaded asset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Cyvatix.AdMobWrapper
{
    [CreateAssetMenu(fileName = "AdMobSettings", menuName = "Cyvatix/AdMobSettings")]
    public class AdMobSettings : ScriptableObject
    {
        [SerializeField]
        List<Banner> m_banners = new List<Banner>();

        [SerializeField]
        List<Interstitial> m_interstitials = new List<Interstitial>();


        public List<Banner> Banners
        {
            get
            {
                return m_banners;
            }
        }

        public List<Interstitial> Interstitials
        {
            get
            {
                return m_interstitials;
            }
        }


        /// <summary>
        /// A banner's Alias, AdUnitID, Layout and Size are read-only here and set only through the
        /// inspector; alias and ad unit ID default to an empty string.
        /// </summary>
        [System.Serializable]
        public class Banner
        {
            [SerializeField, Tooltip("Псевдоним.")]
            string m_alias = string.Empty;

            [SerializeField, Tooltip("Идентификатор рекламного блока.")]
            string m_adUnitID = string.Empty;

            [SerializeField, Tooltip("Расположение.")]
            AdMobWrapper.BannerLayout m_layout;

            [SerializeField, Tooltip("Размер.")]
            AdMobWrapper.BannerSize m_size;


            public string Alias
            {
                get
                {
                    return m_alias;
                }
            }

            public string AdUnitID
            {
                get
                {
                    return m_adUnitID;
                }
            }

            public AdMobWrapper.BannerLayout Layout
            {
                get
                {
                    return m_layout;
                }
            }

            public AdMobWrapper.BannerSize Size
            {
                get
                {
                    return m_size;
                }
            }
        }

        /// <summary>
        /// Interstitial entry with the same alias and ad unit ID pair as Banner, but with no layout
        /// or size.
        /// </summary>
        [System.Serializable]
        public class Interstitial
        {
            [SerializeField, Tooltip("Псевдоним.")]
            string m_alias = string.Empty;

            [SerializeField, Tooltip("Идентификатор рекламного блока.")]
            string m_adUnitID = string.Empty;


            public string Alias
            {
                get
                {
                    return m_alias;
                }
            }

            public string AdUnitID
            {
                get
                {
                    return m_adUnitID;
                }
            }
        }
    }
}
