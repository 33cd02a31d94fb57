/*
 * Picks the edition at defaultIndex from an inspector list, loads its EditionSettings asset from
 * Resources and passes it to Edition.Initialize, then removes its GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cyvatix.Settings
{
    /// <summary>
    /// Inspector entry: Name becomes Edition.EditionName, and Path is the Resources path of the
    /// EditionSettings asset.
    /// </summary>
    [Serializable]
    public class EditionData
    {
        public string Name = string.Empty;
        public string Path = string.Empty;
    }
    public class EditionInitialiser : MonoBehaviour
    {
        #region Fields

        [SerializeField]
        private int defaultIndex;
                       
        [SerializeField]
        private List<EditionData> editions = new List<EditionData>();

        #endregion Fields

        #region Methods

        #region Unity Lifecycle

        void Awake()
        {
            //Если редакция уже установлена - мы отработали свою задачу и удаляемся.
            if (Edition.IsInit())
            {
                Destroy(gameObject);
                return;
            }

            //Чтение настроек редакции.
            var editionData = this.editions[this.defaultIndex];
            // defaultIndex must be a valid index, and Path must name an EditionSettings asset
            // under Resources.
            var settings = Resources.Load<EditionSettings>(editionData.Path);

            //Установка редакции.
            Edition.Initialize(editionData.Name, settings.Constants);

            Destroy(gameObject);
        } 
        #endregion Unity Lifecycle

        #endregion Methods
    }
}
