using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts from a fresh engine: no objects, time zero, default host settings.
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest()
        {
            Host.Reset();
            Debug.Echo = false;
        }

        public virtual void Dispose()
        {
            Host.Reset();
        }

        /// <summary>A scene object with the component, woken as a scene load wakes it.</summary>
        protected static T Create<T>(string name = null) where T : Component
        {
            return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
        }
    }
}
