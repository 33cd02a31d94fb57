// Stand-in for the Flurry analytics plugin (namespace Analytics): records the session it is asked to start.
using UnityEngine;

namespace Analytics
{
    /// <summary>A component singleton on a hidden object kept across scene loads.</summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T s_instance;

        public static T Instance
        {
            get
            {
                if (s_instance == null)
                {
                    var go = new GameObject("_" + typeof(T).Name);
                    go.hideFlags = HideFlags.HideInHierarchy;
                    DontDestroyOnLoad(go);
                    s_instance = go.AddComponent<T>();
                }
                return s_instance;
            }
        }
    }

    public class Flurry : MonoSingleton<Flurry>
    {
        /// <summary>The API key of the started session, null before (stand-in only).</summary>
        public string SessionApiKey { get; private set; }

        public void StartSession(string iOSApiKey, string androidApiKey)
        {
            SessionApiKey = Application.platform == RuntimePlatform.IPhonePlayer ? iOSApiKey : androidApiKey;
        }
    }
}
