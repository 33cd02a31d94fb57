/*
 * Scene bootstrap that passes its inspector prefabs and version to ProfilesManager.Initialize
 * once, then destroys its own GameObject.
 */
using UnityEngine;

namespace Cyvatix.Profiles
{
    public class ProfileInitialiser : MonoBehaviour
    {
        #region Fields

        [SerializeField]
        private GameObject defaultPlayerFields;

        [SerializeField]
        private GameObject commonFields;

        [SerializeField]
        private float version;

        #endregion Fields

        #region Methods

        #region Unity Lifecycle

        private void Awake()
        {
            // Another initialiser already ran, so this copy only removes itself.
            if (ProfilesManager.IsInitialized)
            {
                Destroy(this.gameObject);
                return;
            }
            // Without a player template, Initialize is skipped.
            if (this.defaultPlayerFields == null)
            {
                Debug.LogError("Не установлен префаб игрока по умолчанию.");
                Destroy(this.gameObject);
                return;
            }

            // commonFields becomes the settings prefab, and defaultPlayerFields becomes the
            // template for new profiles.
            ProfilesManager.Initialize(
                this.commonFields,
                this.defaultPlayerFields, version);

            Destroy(this.gameObject);
        }
        #endregion Unity Lifecycle

        #endregion Methods
    }
}
