/*
 * Holds the Flurry application key as an editable asset; the key is empty by default and code can
 * only read it.
 */
using UnityEngine;

namespace Cyvatix.WebServices {
  public class FlurrySettings : ScriptableObject {

    #region Variables fields

    [SerializeField, Tooltip("Ключ приложения.")]
    string m_appKey = string.Empty;

    #endregion

    #region Properties

    public string AppKey {
      get { return m_appKey; }
    }

    #endregion
  }
}
