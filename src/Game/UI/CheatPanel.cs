/*
 * Debug buttons that unlock every skin and set the player's point total; Awake destroys the
 * panel's own GameObject, so it does not remain in the scene.
 */
using Game.Skins;
using UnityEngine;

namespace Game.UI
{
    [DisallowMultipleComponent]
    public sealed class CheatPanel : MonoBehaviour
    {
        void Awake()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// This only switches DebugMode on. For ItemSkinManager, that makes IsSkinUnlocked return
        /// true for every id while the profile flags stay unchanged, so the effect lasts only as
        /// long as the flag.
        /// </summary>
        public void OnUnlockButtonClickEventHandler()
        {
            CharacterSkinManager characterSkinManager = CharacterSkinManager.Instance;
            characterSkinManager.DebugMode = true;

            ItemSkinManager itemSkinManager = ItemSkinManager.Instance;
            itemSkinManager.DebugMode = true;
        }

        /// <summary>
        /// Sets the total to zero; the Add handlers each add a fixed amount to the current value.
        /// </summary>
        public void OnSet0ButtonClickEventHandler()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.UserPointsValue = 0;
        }

        public void OnAdd999ButtonClickEventHandler()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.UserPointsValue += 999;
        }

        public void OnAdd100000ButtonClickEventHandler()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.UserPointsValue += 100000;
        }

        public void OnAdd10000000ButtonClickEventHandler()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.UserPointsValue += 10000000;
        }

        public void OnAdd1000000000ButtonClickEventHandler()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.UserPointsValue += 1000000000;
        }
    }
}
