using UnityEngine;

namespace Cyvatix.WebServices
{
    /// <summary>
    /// Настройки Parse.
    /// </summary>
    public class ParseSettings : ScriptableObject
    {
        /// <summary>
        /// Идентификатор приложения.
        /// </summary>
        [Tooltip("Идентификатор приложения.")]
        [SerializeField]
        private string m_applicationId = string.Empty;

        /// <summary>
        /// Ключ .NET.
        /// </summary>
        [Tooltip("Ключ .NET.")]
        [SerializeField]
        private string m_dotnetKey = string.Empty;

        /// <summary>
        /// Идентификатор приложения.
        /// </summary>
        public string ApplicationId
        {
            // May be empty if it was never set in the asset; this is passed unchanged to
            // ParseClient.Initialize on connect.
            get { return m_applicationId; }
        }

        /// <summary>
        /// Ключ .NET.
        /// </summary>
        public string DotnetKey
        {
            // Passed to ParseClient.Initialize together with ApplicationId.
            get { return m_dotnetKey; }
        }
    }
}
