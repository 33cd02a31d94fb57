/*
 * Offer shown when the player lacks points for a character skin, where watching a rewarded video
 * unlocks and selects CharacterSkinId instead. While enabled it locks only the shop panel. Yes
 * hides the panel and queues the connectivity and video checks on MainThreadAssistant. Without
 * internet or a ready video, the no-ad panel appears.
 */
using Game.Assistants;
using Game.Skins;
using UnityEngine;

namespace Game.UI
{
    [DisallowMultipleComponent]
    public sealed class NoPointsToUnlockCharacterSkinPanel : MonoBehaviour
    {
        [SerializeField]
        AdSimulationMode m_adSimulationMode;


        public static NoPointsToUnlockCharacterSkinPanel Instance { get; private set; }
        AdSimulationMode AdSimulationMode { get { return m_adSimulationMode; } }
        /// <summary>
        /// Read inside the video callback, so it must still hold the wanted skin when playback
        /// ends; a later assignment changes which skin gets unlocked.
        /// </summary>
        public CharacterSkinId CharacterSkinId { get; set; }


        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (Instance == this) Instance = null;
        }

        void OnEnable()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.LockShopPanel();
        }

        void OnDisable()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.UnlockShopPanel();
        }

        public void OnCloseButtonEventHandler()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.HideNoPointsToUnlockCharacterSkinPanel();
        }

        public void OnYesButtonEventHandler()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.HideNoPointsToUnlockCharacterSkinPanel();

            MainThreadAssistant mainThreadAssistant = MainThreadAssistant.Instance;

            mainThreadAssistant.Enqueue(() =>
            {
                if (!Helpers.IsInternetReachable(false))
                {
                    GameplaySceneController neededController = GameplaySceneController.Instance;
                    neededController.ShowNoAdPanel();
                }
                else
                {
                    GameplaySceneController neededController = GameplaySceneController.Instance;

                    if (neededController.VideoController.HaveVideo)
                    {
                        neededController.VideoController.ShowVideo(() =>
                        {
                            // The skin is unlocked first so it is owned before ChangeSkin selects
                            // it; no points are spent on this path.
                            CharacterSkinManager.Instance.UnlockSkin(CharacterSkinId);
                            CharacterSkinManager.Instance.ChangeSkin(CharacterSkinId);
                        });
                    }
                    else
                    {
                        // NextWrapper is called only when no video is ready, just before the no-ad
                        // panel is shown.
                        neededController.VideoController.NextWrapper();
                        neededController.ShowNoAdPanel();
                    }
                }
            });
        }

        /// <summary>
        /// No and Close have the same effect here.
        /// </summary>
        public void OnNoButtonEventHandler()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.HideNoPointsToUnlockCharacterSkinPanel();
        }
    }
}
