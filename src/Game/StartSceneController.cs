/*
 * Starts a game-service log-in when the start screen begins and, on either success or failure,
 * loads the scene named in the inspector. It also starts loading the cross-promo and interstitial
 * content. The log-in handlers are attached in Start and detached in OnDisable, so no log-in
 * result reaches this object after it is disabled.
 */
using Game.Assistants;
using Cyvatix.Core;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// スタート画面のUI処理。
    /// ローカルオブジェクト。
    /// </summary>
    [DisallowMultipleComponent]
    public sealed class StartSceneController : MonoBehaviour
    {
        [SerializeField]
        private string m_nextSceneName;

        // コールバック解除.
        private void OnDisable()
        {
            GameServiceAssistant assistant = GameServiceAssistant.Instance;
            assistant.OnLogInCompleteEvent -= OnLogInCompleteEventHandler;
            assistant.OnLogInFailureEvent -= OnLogInFailureEventHandler;
        }

        // Use this for initialization
        private void Start()
        {
            // ログイン開始
            GameServiceAssistant assistant = GameServiceAssistant.Instance;
            // The handlers are attached before LogIn() is called, so a result raised during that
            // call is still caught.
            assistant.OnLogInCompleteEvent += OnLogInCompleteEventHandler;
            assistant.OnLogInFailureEvent += OnLogInFailureEventHandler;
            assistant.LogIn();

            // インタースティシャル読み込み開始.
            var interstitialController = new InterstitialController();
            interstitialController.LoadCrossPromo();
            interstitialController.LoadInterstitial(null);
        }

        public string NextSceneName
        {
            get { return m_nextSceneName; }
        }

        private void NextScene()
        {
            SceneLoader.Instance.Load(NextSceneName, true);            
        }

        private void OnLogInCompleteEventHandler()
        {            
            NextScene();
        }

        private void OnLogInFailureEventHandler()
        {                       
            // A failed log-in also moves on, so the start screen never waits on the game service.
            NextScene();
        }
    } // class
} // namespace
