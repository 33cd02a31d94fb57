/*
 * Modal offer that adds BonusPoints to the player's points after a rewarded video, locking the
 * main panel while enabled. Yes hides the panel and queues the connectivity and video checks on
 * MainThreadAssistant. No also hides the bonus points button, while Close hides only the panel.
 */
using Game.Assistants;
using UnityEngine;

namespace Game.UI
{
    [DisallowMultipleComponent]
    public sealed class BonusPointsPanel : MonoBehaviour
    {
        [SerializeField]
        AdSimulationMode m_adSimulationMode;


        public static BonusPointsPanel Instance { get; private set; }
        AdSimulationMode AdSimulationMode { get { return m_adSimulationMode; } }
        /// <summary>
        /// Read when the video callback fires, not when Yes is pressed, so a change in between
        /// changes the reward.
        /// </summary>
        public int BonusPoints { get; set; }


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
            controller.LockMainPanel();
        }

        void OnDisable()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.UnlockMainPanel();
        }

        /// <summary>
        /// Leaves the bonus points button visible, unlike No.
        /// </summary>
        public void OnCloseButtonEventHandler()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.HideBonusPointsPanel();
        }

        public void OnYesButtonEventHandler()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.HideBonusPointsPanel();

            MainThreadAssistant mainThreadAssistant = MainThreadAssistant.Instance;

            // The connectivity and video checks run later as a queued action, after this panel has
            // already been hidden.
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

                    // With a video ready, the bonus button is hidden before playback; without one,
                    // NextWrapper is called and the no-ad panel is shown, and the button stays.
                    if (neededController.VideoController.HaveVideo)
                    {
                        neededController.HideBonusPointsButton();
                        neededController.VideoController.ShowVideo(() =>
                        {
                            // Added only if ShowVideo invokes this callback.
                            GameplaySceneController.Instance.UserPointsValue += BonusPoints;
                        });
                    }
                    else
                    {
                        neededController.VideoController.NextWrapper();
                        neededController.ShowNoAdPanel();
                    }
                }
            });
        }

        public void OnNoButtonEventHandler()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.HideBonusPointsButton();
            controller.HideBonusPointsPanel();
        }
    }
}
