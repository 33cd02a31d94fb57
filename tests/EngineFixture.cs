using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
            ForgetStatics();
            Debug.Echo = false;
            Host.BundleIdentifier = "tests." + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// As a new process would: every Singleton&lt;T&gt; of the project gets a fresh instance and
        /// no SingletonGlobal&lt;T&gt; counts as quit.
        /// </summary>
        protected static void ForgetStatics()
        {
            foreach (var type in typeof(Cyvatix.Core.Singleton<>).Assembly.GetTypes())
            {
                if (type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    typeof(Cyvatix.Core.Singleton<>).MakeGenericType(type).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static)
                        .SetValue(null, Activator.CreateInstance(typeof(Cyvatix.Core.Lazy<>).MakeGenericType(type)));
                }
                for (var t = type.BaseType; t != null; t = t.BaseType)
                {
                    if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Cyvatix.Core.SingletonGlobal<>))
                    {
                        t.GetField("isDestroyed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
                    }
                }
            }
        }

        /// <summary>An initialiser woken with its settings asset, as a scene holds it.</summary>
        protected static void Initialise<T>(string field, string asset) where T : Component
        {
            Host.Build(() => Host.Set(Create<T>(), field, Resources.Load(asset)));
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
