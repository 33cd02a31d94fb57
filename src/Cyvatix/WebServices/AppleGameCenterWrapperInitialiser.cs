/*
 * Scene component that runs a chained start-up on Awake, but only when AppleGameCenterWrapper
 * reports support. It initializes with settings from GetSettings, then connects if m_autoConnect
 * is set and initialization succeeded, then signs in if m_autoSignIn is set and the connection
 * succeeded. Each step answers true at once when the wrapper is already in that state. The
 * component then hands itself to Utils.DestroyComponent without waiting for the chain to finish.
 */
using Cyvatix.Core;
using UnityEngine;

namespace Cyvatix.WebServices
{
	public class AppleGameCenterWrapperInitialiser : MonoBehaviour
	{
		#region Variables
        [SerializeField]
        [TooltipAttribute("Настройки.")]
        private AppleGameCenterSettings m_settings;

        [TooltipAttribute("Автоматическое подключение.")]
		[SerializeField]
		private bool			m_autoConnect		= true;

		[SerializeField]
		[TooltipAttribute("Автоматический вход.")]
		private bool			m_autoSignIn		= true;

        [TooltipAttribute("Автоматический поиск настроек (путь берется из Edition).")]
		[SerializeField]
        private bool            m_autoFindSettings  = true;

        [SerializeField]
        [TooltipAttribute("Имя файла настроек (для автоматического поиска).")]
        private string          m_settingsFileName  = "AppleGameCenterSettings";
		#endregion

		#region Methods
		private void Awake()
		{
			if(AppleGameCenterWrapper.IsSupported == true)
			{
				// The nested callbacks enforce the order: a false at any step stops the chain, and
				// the final sign-in result is ignored.
				Initialize((bool onInitializeResult) =>
							{
								if(onInitializeResult == true && m_autoConnect == true)
								{
									Connect((bool onConnectResult) =>
										   {
										   		if(onConnectResult == true && m_autoSignIn == true)
												{
													SignIn((bool onSignInResult) =>
														   {
														   });
												}
										   });
								}
							});
			}
			
			Utils.DestroyComponent(this, autoDestroy: true);
		}

		/// <summary>
		/// onResult is invoked without a null check, so every caller must pass a delegate; Connect
		/// and SignIn below follow the same rule.
		/// </summary>
		private void Initialize(System.Action<bool> onResult)
        {
            // Данный метод может быть вызван только однажды.
            if(AppleGameCenterWrapper.Instance.IsInitialized == true)
            {
                onResult(true);
                return;
            }

			var settings = GetSettings();
            if(settings == null)
            {
                onResult(false);
                return;
            }

            AppleGameCenterWrapper.Instance.Initialize(settings, onResult);
        }

		private void Connect(System.Action<bool> onResult)
		{
			if(AppleGameCenterWrapper.Instance.IsConnected == true)
			{
				onResult(true);
				return;
			}

			AppleGameCenterWrapper.Instance.Connect(onResult);
		}

		private void SignIn(System.Action<bool> onResult)
		{
			if(AppleGameCenterWrapper.Instance.IsAuthenticated == true)
			{
				onResult(true);
				return;
			}

            AppleGameCenterWrapper.Instance.SignIn(null, null, onResult);
        }

        private AppleGameCenterSettings GetSettings()
        {
            // Автоматический поиск настроек.
            if(m_autoFindSettings == true)
            {
                if(Settings.Edition.IsInit() == false)
                {
                    return m_settings;
                }

                // As in the App Store initialiser, the field is the key for
                // Settings.Edition.GetString and the returned string is the Resources path; every
                // failed step, including a loaded asset of the wrong type, falls back to
                // m_settings.
                var settingsResourceFile = Settings.Edition.GetString(m_settingsFileName);

                if(string.IsNullOrEmpty(settingsResourceFile) == true)
                {
                    return m_settings;
                }

                var resource = Resources.Load(settingsResourceFile);
                if(resource == null)
                {
                    return m_settings;
                }

                if(resource is AppleGameCenterSettings)
                {
                    return resource as AppleGameCenterSettings;
                }
            }

            return m_settings;
        }
		#endregion
	}
}
