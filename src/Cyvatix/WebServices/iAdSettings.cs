/*
 * Serializable asset holding the ad entries for iAdWrapper: a list of banners, each with an alias
 * and a top or bottom layout, and a list of interstitials, each with only an alias. Banners and
 * Interstitials return the stored lists themselves, so changes made by callers affect the asset's
 * data and not copies.
 */
namespace Cyvatix.WebServices
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Настройки iAdWrapper.
    /// </summary>
    public class iAdSettings : ScriptableObject
    {
        /// <summary>
        /// HideInInspector keeps both lists out of Unity's default inspector while they are still
        /// serialized with the asset. Both start as empty lists.
        /// </summary>
        [SerializeField,HideInInspector,Tooltip("Список баннеров.")]
        private List<Banner> m_banners = new List<Banner>();

        [SerializeField,HideInInspector,Tooltip("Список полноэкранной рекламы.")]
        private List<Interstitial> m_interstitials = new List<Interstitial>();

        /// <summary>
        /// Баннер.
        /// </summary>
        [System.Serializable]
        public class Banner
        {
            /// <summary>
            /// Alias is the only field an Interstitial has; a Banner also carries a layout.
            /// </summary>
            [SerializeField,Tooltip("Псевдоним.")]
            private string m_alias = string.Empty;

            /// <summary>
            /// Typed by iAdWrapper.BannerLayout, which offers TOP and BOTTOM.
            /// </summary>
            [SerializeField,Tooltip("Расположение.")]
            private iAdWrapper.BannerLayout m_layout;

            /// <summary>
            /// Псевдоним.
            /// </summary>
            public string Alias{get{return m_alias;}}

            /// <summary>
            /// Расположение.
            /// </summary>
            public iAdWrapper.BannerLayout Layout{get{return m_layout;}}
        }

        /// <summary>
        /// Интерстиальная реклама.
        /// </summary>
        [System.Serializable]
        public class Interstitial
        {
            [SerializeField,Tooltip("Псевдоним.")]
            private string m_alias = string.Empty;

            /// <summary>
            /// Псевдоним.
            /// </summary>
            public string Alias{get{return m_alias;}}
        }

        /// <summary>
        /// Список баннеров.
        /// </summary>
        public List<Banner> Banners{get{return m_banners;}}

        /// <summary>
        /// Список полноэкранной рекламы.
        /// </summary>
        public List<Interstitial> Interstitials{get{return m_interstitials;}}
    }
}
