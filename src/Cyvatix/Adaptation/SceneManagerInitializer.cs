/*
 * On Awake, passes the Inspector-assigned SceneSettings to SceneManager and destroys its own
 * GameObject on every path; once IsInit is true, later initializers only destroy themselves.
 */
using UnityEngine;

namespace Cyvatix.Adaptation
{
    public class SceneManagerInitializer : MonoBehaviour
    {
        public SceneSettings m_SceneSettings = null;

        public void Awake()
        {
            if (SceneManager.IsInit)
            {
                Destroy(gameObject);
                return;
            }

            if (m_SceneSettings == null)
            {
                Debug.Log("Настройки SceneManager'а не установлены");
                Destroy(gameObject);
            }

            SceneManager.Initialize(m_SceneSettings);

            Destroy(gameObject);
        }
    }
}
