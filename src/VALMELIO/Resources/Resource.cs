/*
 * An asset in Resources addressed as "group/name", loaded on demand by a coroutine. LoadAsync
 * guards against duplicate loads and starts LoadRoutine. The routine reports progress each frame,
 * then stores the asset and announces it. Unload only drops the reference and announces that.
 */
using System;
using System.Collections;
using Cyvatix.Core;
using UnityEngine;

namespace VALMELIO.Resources
{
    /// <summary>
    /// An asset in Resources at "group name/resource name", loaded asynchronously. Loading,
    /// progress and unloading are announced through ResourceEvents.
    /// </summary>
    [Serializable]
    public sealed class Resource
    {
        [SerializeField]
        private string m_name;

        private ResourceGroup m_group;
        private bool m_isLoading;

        public string Name => m_name;

        public ResourceGroup Group
        {
            get { return m_group; }
            set { m_group = value; }
        }

        public bool IsLoaded => Asset != null;

        public UnityEngine.Object Asset { get; private set; }

        /// <summary>
        /// With no group the bare name is used. Group "Ui" and name "Logo" give "Ui/Logo".
        /// </summary>
        private string Path => Group == null ? Name : Group.Name + "/" + Name;

        public void LoadAsync()
        {
            // A load already running or done is not started again.
            if (m_isLoading || IsLoaded)
            {
                return;
            }

            // Set before the coroutine starts, so a second LoadAsync during the load returns
            // early.
            m_isLoading = true;
            CoroutineManager.LaunchCoroutine(LoadRoutine());
        }

        public void Unload()
        {
            // Only the reference is cleared here; IsLoaded becomes false, and a later LoadAsync
            // loads the asset again.
            Asset = null;
            ResourceEvents.InvokeOnResourceUnloadedEvent(this);
        }

        private IEnumerator LoadRoutine()
        {
            ResourceRequest request = UnityEngine.Resources.LoadAsync(Path);
            while (!request.isDone)
            {
                // Sent every frame until done; the last in-loop value may be below 1, hence the
                // explicit 1 after success.
                ResourceEvents.InvokeOnResourceUpdateLoadingProgressEvent(this, request.progress);
                yield return null;
            }

            // Cleared before the null check, so after a missing asset another LoadAsync tries
            // again.
            m_isLoading = false;
            Asset = request.asset;
            if (Asset == null)
            {
                Debug.LogErrorFormat("Ресурс '{0}' не найден.", Path);
                // A missing asset gets no final progress event and no loaded event.
                yield break;
            }

            ResourceEvents.InvokeOnResourceUpdateLoadingProgressEvent(this, 1f);
            ResourceEvents.InvokeOnResourceLoadedEvent(this);
        }
    }
}
