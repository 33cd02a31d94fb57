/*
 * Item-skin counterpart of the character offer, where a rewarded video unlocks ItemSkinId through
 * ItemSkinManager and switches the item to it. While enabled it locks the shop panel. Yes hides
 * the panel and queues the checks on MainThreadAssistant. No internet or no ready video leads to
 * the no-ad panel.
 */
using Game.Assistants;
using Game.Skins;
using UnityEngine;

namespace Game.UI
{
    [DisallowMultipleComponent]
    public sealed class NoPointsToUnlockItemSkinPanel : MonoBehaviour
    {
        [SerializeField]
        AdSimulationMode m_adSimulationMode;


        public static NoPointsToUnlockItemSkinPanel Instance { get; private set; }
        AdSimulationMode AdSimulationMode { get { return m_adSimulationMode; } }
        /// <summary>
        /// Read when the video callback runs, not when Yes is pressed.
        /// </summary>
        public ItemSkinId ItemSkinId { get; set; }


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
            controller.HideNoPointsToUnlockItemSkinPanel();
        }

        public void OnYesButtonEventHandler()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.HideNoPointsToUnlockItemSkinPanel();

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
                            // UnlockSkin sets the profile flag, then ChangeSkin saves the index
                            // and loads the model. If ItemSkinId is already current, ChangeSkin
                            // returns without reloading, and no points are charged.
                            ItemSkinManager.Instance.UnlockSkin(ItemSkinId);
                            ItemSkinManager.Instance.ChangeSkin(ItemSkinId);
                        });
                    }
                    else
                    {
                        // Without a ready video, the wrapper is advanced and the player is told
                        // that no ad is available.
                        neededController.VideoController.NextWrapper();
                        neededController.ShowNoAdPanel();
                    }
                }
            });
        }

        /// <summary>
        /// Same effect as Close.
        /// </summary>
        public void OnNoButtonEventHandler()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.HideNoPointsToUnlockItemSkinPanel();
        }

    }
}
