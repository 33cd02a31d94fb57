using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts from a fresh engine: no objects, time zero, default host settings, and a
    /// bundle identifier of its own whose data folders are removed afterwards.
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest()
        {
            Host.Reset();
            Debug.Echo = false;
            Host.BundleIdentifier = "tests." + Guid.NewGuid().ToString("N");
        }

        /// <summary>Where the profiles write: /data/data/&lt;bundle identifier&gt;/.</summary>
        protected static string DataFolder { get { return "/data/data/" + Application.bundleIdentifier; } }

        public virtual void Dispose()
        {
            foreach (var folder in new[] { DataFolder, Path.GetDirectoryName(Application.persistentDataPath) })
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
            VALMELIO.Resources.ResourceManager.Instance.Release();
            Host.Reset();
        }

        /// <summary>A scene object with the component, woken as a scene load wakes it.</summary>
        protected static T Create<T>(string name = null) where T : Component
        {
            return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
        }
    }
}
