/*
 * Modal notice shown when no rewarded video can be played. While enabled it locks both the main
 * panel and the shop panel and unlocks them on disable, and Close hides it through the controller.
 */
using UnityEngine;

namespace Game.UI
{
    [DisallowMultipleComponent]
    public sealed class NoAdPanel : MonoBehaviour
    {
        public static NoAdPanel Instance { get; private set; }


        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (Instance == this) Instance = null;
        }

        /// <summary>
        /// The locks are paired with OnDisable, so however the panel is hidden, both panels are
        /// unlocked again.
        /// </summary>
        void OnEnable()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.LockMainPanel();
            controller.LockShopPanel();
        }

        void OnDisable()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.UnlockMainPanel();
            controller.UnlockShopPanel();
        }

        public void OnCloseButtonEventHandler()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.HideNoAdPanel();
        }
    }
}
