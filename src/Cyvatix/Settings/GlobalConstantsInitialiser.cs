/*
 * One-shot bootstrap that passes its asset's constants to GlobalConstants.Initialize, then
 * destroys its GameObject.
 */
using UnityEngine;

namespace Cyvatix.Settings
{
    public class GlobalConstantsInitialiser : MonoBehaviour
    {

        #region Fields

        [SerializeField]
        private GlobalConstantsSettings settings;

        #endregion Fields

        #region Methods

        #region Unity Lifecycle

        void Awake()
        {
            //Если редакция уже установлена - мы отработали свою задачу и удаляемся.
            if (GlobalConstants.IsInit())
            {
                Destroy(gameObject);
                return;
            }

            // With no asset assigned, nothing is initialised, so IsInit stays false and a later
            // initialiser can still set the constants.
            if (this.settings != null)
            {
                //Установка редакции.
                GlobalConstants.Initialize(settings.Constants);
            }
            Destroy(gameObject);
        }


        #endregion Unity Lifecycle

        #endregion Methods
    }
}
