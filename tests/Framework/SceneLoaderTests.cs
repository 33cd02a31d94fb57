/*
 * Checks the scene loader singleton against scenes registered with the host, where each registered
 * action builds that scene's objects. A plain load reports readiness through OnSceneReady but
 * holds the new scene back until ActivateLoadedScene, which then replaces the old objects. An
 * additive load with true activates at once and keeps them, and an unknown name is logged. It also
 * checks how DropParents treats nested singletons.
 */
using System.Collections.Generic;
using Cyvatix.Core;
using UnityEngine;
using Xunit;

namespace Game.Tests.Framework
{
    public class NestedGlobalProbe : SingletonGlobal<NestedGlobalProbe> { }

    public class InnerGlobalProbe : SingletonGlobal<InnerGlobalProbe> { }

    public class SceneLoaderTests : EngineTest
    {
        [Fact]
        public void LoadWaitsForActivationThenReplacesTheScene()
        {
            Host.RegisterScene("Next", () => new GameObject("Next object"));
            var old = new GameObject("Old object");
            var ready = new List<string>();
            SceneLoader.Instance.OnSceneReady.AddListener(ready.Add);

            SceneLoader.Instance.Load("Next");
            Host.Advance(1);

            // Readiness is signalled while the new scene is still held back and the old object
            // remains.
            Assert.Equal(new[] { "Next" }, ready);
            Assert.Null(GameObject.Find("Next object"));
            Assert.False(old == null);

            SceneLoader.Instance.ActivateLoadedScene();
            Host.Step();

            Assert.NotNull(GameObject.Find("Next object"));
            // Activation destroys the objects of the scene being replaced.
            Assert.True(old == null);
        }

        [Fact]
        public void LoadAdditiveKeepsTheSceneAndActivatesAtOnce()
        {
            Host.RegisterScene("Extra", () => new GameObject("Extra object"));
            var old = new GameObject("Old object");

            SceneLoader.Instance.LoadAdditive("Extra", true);
            Host.Advance(1);

            Assert.NotNull(GameObject.Find("Extra object"));
            // The additive scene's object appears while the old object survives.
            Assert.False(old == null);
        }

        [Fact]
        public void AnUnknownSceneIsReported()
        {
            SceneLoader.Instance.Load("Missing");

            // The log line quotes the missing scene's name.
            Assert.Contains(Debug.Logged, line => line.Contains("'Missing'"));
        }

        [Fact]
        public void DropParentsDetachesOnlySingletonsWithoutASingletonAncestor()
        {
            var parent = new GameObject("Parent");
            var nested = Create<NestedGlobalProbe>("Nested");
            nested.transform.SetParent(parent.transform);
            var inner = Create<InnerGlobalProbe>("Inner");
            inner.transform.SetParent(nested.transform);

            // Only Nested, which has no singleton above it, is moved to the root; Inner keeps
            // Nested as its parent.
            SingletonGlobalBase.DropParents();

            Assert.Null(nested.transform.parent);
            Assert.Same(nested.transform, inner.transform.parent);
        }
    }
}
