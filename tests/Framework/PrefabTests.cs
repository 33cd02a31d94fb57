/*
 * Drives two prefab managers through their initialiser components and checks that each registers
 * the prefabs named in a settings asset loaded from Resources. The first initialiser gets its
 * settings field set before the first step. The second manager is then checked for refusing a
 * repeat Initialize, logging an unknown name and resetting on Release.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests.Framework
{
    /// <summary>
    /// Component on the test prefab; Self is expected to point at the clone itself afterwards, so
    /// references inside the prefab follow the copy.
    /// </summary>
    public class Marker : MonoBehaviour
    {
        public string Label;
        public Marker Self;
    }

    public class PrefabTests : EngineTest
    {
        [Fact]
        public void BothInitialisersRegisterThePrefabsThatTheirManagersCreate()
        {
            var initialiser = new GameObject("Initialiser");
            Host.Build(() => Host.Set(initialiser.AddComponent<Cyvatix.Tools.PrefabManagerInitialiser>(), "m_settings", Resources.Load("Tests/ToolsPrefabs")));
            Host.Step();

            // The initialiser destroys its own object once done, so Unity's overloaded equality
            // reports it as null.
            Assert.True(initialiser == null);
            Assert.True(Cyvatix.Tools.PrefabManager.IsInitialized);
            var box = Cyvatix.Tools.PrefabManager.Create<Marker>("Box");
            Assert.Equal("Box(Clone)", box.name);
            Assert.Equal("box", box.Label);
            Assert.Same(box, box.Self);
            Assert.False(box.transform.Find("Lid").gameObject.activeSelf);

            // Until its own initialiser runs, this manager knows no prefabs, even though the other
            // manager already holds a Box.
            Assert.Null(Cyvatix.Core.PrefabManager.Create("Box"));
            Initialise<Cyvatix.WebServices.PrefabManagerInitialiser>("m_settings", "Tests/CorePrefabs");
            Host.Step();
            Assert.True(Cyvatix.Core.PrefabManager.IsInitialized);
            // A second Initialize on a ready manager returns false.
            Assert.False(Cyvatix.Core.PrefabManager.Initialize(Resources.Load<PrefabManagerSettings>("Tests/CorePrefabs")));
            Assert.NotNull(Cyvatix.Core.PrefabManager.Create<Marker>("Box"));
            Assert.Null(Cyvatix.Core.PrefabManager.Create("Crate"));
            Assert.Contains("Error: Не найден префаб с именем Crate.", Debug.Logged);

            Cyvatix.Core.PrefabManager.Release();
            Assert.False(Cyvatix.Core.PrefabManager.IsInitialized);
        }
    }
}
