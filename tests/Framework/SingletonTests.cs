/*
 * Covers the singleton variants: global ones that survive scene loads, local ones tied to a scene,
 * a component singleton on a hidden kept host, and a plain class singleton. A global singleton's
 * Instance returns the copy already in the scene, or else creates an object named after the type.
 */
using Cyvatix.Core;
using UnityEngine;
using Xunit;

namespace Game.Tests.Framework
{
    public class GlobalProbe : SingletonGlobal<GlobalProbe> { }

    public class QuitProbe : SingletonGlobal<QuitProbe> { }

    public class LocalProbe : SingletonLocal<LocalProbe> { }

    public class ComponentProbe : MonoBehaviour { }

    public class PlainProbe { }

    public class SingletonTests : EngineTest
    {
        [Fact]
        public void SingletonGlobalFindsTheSceneCopySurvivesALoadAndDropsExtraCopies()
        {
            Host.RegisterScene("Next", () => new GameObject("Next object"));
            var sceneCopy = Create<GlobalProbe>();

            Assert.Same(sceneCopy, GlobalProbe.Instance);
            Assert.True(GlobalProbe.IsInit);

            var extra = Create<GlobalProbe>("Extra");
            // An extra copy is destroyed on the next frame and Instance keeps pointing at the
            // first.
            Host.Step();
            Assert.True(extra == null);
            Assert.Same(sceneCopy, GlobalProbe.Instance);

            // The first copy survives the load and stays the instance.
            Host.LoadScene("Next");
            Assert.False(sceneCopy == null);
            Assert.Same(sceneCopy, GlobalProbe.Instance);
        }

        [Fact]
        public void SingletonGlobalCreatesOneWhenTheSceneHasNoneAndIsNullAfterQuit()
        {
            var created = QuitProbe.Instance;
            Assert.NotNull(created);
            Assert.Equal("QuitProbe", created.name);

            Host.Quit();

            // After quitting, Instance gives null rather than a new object.
            Assert.Null(QuitProbe.Instance);
        }

        [Fact]
        public void SingletonLocalIsNotKeptAcrossScenes()
        {
            Host.RegisterScene("Next", () => { });
            var first = LocalProbe.Instance;

            Host.LoadScene("Next");

            // The local singleton is destroyed with its scene, and the next Instance call creates
            // a new one.
            Assert.True(first == null);
            var second = LocalProbe.Instance;
            Assert.False(second == null);
            Assert.NotSame(first, second);
        }

        [Fact]
        public void SingletonComponentLivesOnAHiddenKeptHostAndIsRecreatedAfterDestruction()
        {
            Host.RegisterScene("Next", () => { });
            var first = SingletonComponent<ComponentProbe>.Instance;
            // The host object gets the type name with a leading underscore and is hidden from the
            // hierarchy.
            Assert.Equal("_ComponentProbe", first.gameObject.name);
            Assert.Equal(HideFlags.HideInHierarchy, first.gameObject.hideFlags);

            Host.LoadScene("Next");
            Assert.Same(first, SingletonComponent<ComponentProbe>.Instance);

            Object.Destroy(first);
            Host.Step();
            var second = SingletonComponent<ComponentProbe>.Instance;
            Assert.NotSame(first, second);
            // Only the component was destroyed, so the new instance is added to the same kept host
            // object.
            Assert.Same(first.gameObject, second.gameObject);
        }

        [Fact]
        public void PlainSingletonIsCreatedOnceOnFirstUse()
        {
            // Two reads return the same object, so it is created once.
            Assert.Same(Singleton<PlainProbe>.Instance, Singleton<PlainProbe>.Instance);
        }
    }
}
