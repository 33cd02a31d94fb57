namespace Game.Skins
{
    using System;
    using UnityEngine;
    using Assistants;

    /// <summary>
    /// Scene singleton that shows one of the scene's backdrops and keeps the choice in the profile.
    /// </summary>
    [DisallowMultipleComponent]
    public sealed class BackgroundSkinManager : MonoBehaviour
    {
        /// <summary>
        /// The backdrop objects, one per BackgroundSkinId in its order; only the chosen one is
        /// active.
        /// </summary>
        [SerializeField]
        private GameObject[] m_backgrounds = new GameObject[0];

        public static BackgroundSkinManager Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Shows the saved backdrop. The index is read before any ChangeSkin writes it; an index
        /// with no backdrop falls back to DEFAULT.
        /// </summary>
        public void Initialize()
        {
            int index = ProfileAssistant.Instance.CurrentBackgroundSkinIndex;
            ChangeSkin(Enum.IsDefined(typeof(BackgroundSkinId), index) ? (BackgroundSkinId)index : BackgroundSkinId.DEFAULT);
        }

        public void ChangeSkin(BackgroundSkinId id)
        {
            for (int i = 0; i < m_backgrounds.Length; i++)
            {
                m_backgrounds[i].SetActive(i == (int)id);
            }

            ProfileAssistant.Instance.CurrentBackgroundSkinIndex = (int)id;
        }
    }
}
