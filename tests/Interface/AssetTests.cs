using System.Collections.Generic;
using System.IO;
using Cyvatix.Adaptation;
using Cyvatix.AssetBundles;
using UnityEngine;
using VALMELIO.Resources;
using Xunit;

namespace Game.Tests.Interface
{
    public class AssetTests : EngineTest
    {
        [Fact]
        public void GetNamePicksTheTemplateForTheDevice()
        {
            // The settings asset is assigned inside the Build callback, so it is already in place
            // when the built initializer sets up SceneManager.
            Host.Build(() => Create<SceneManagerInitializer>().m_SceneSettings = Resources.Load<SceneSettings>("Tests/Scenes"));

            // With the default host state the phone entry of Tests/Scenes is picked. Turning
            // Host.DebugBuild on picks a different template, and dpi 150 moves the choice to the
            // tablet entry.
            Assert.Equal("Menu_Phone_X3", SceneManager.Instance.GetName("Menu"));
            Host.DebugBuild = true;
            Assert.Equal("MenuPhone", SceneManager.Instance.GetName("Menu"));
            Screen.dpi = 150;
            Assert.Equal("Menu_Tablet_X1", SceneManager.Instance.GetName("Menu"));
            Screen.dpi = 250;
            // At dpi 250 no template matches and GetName gives an empty string rather than null; a
            // name with no templates and an unknown name give the same result.
            Assert.Equal(string.Empty, SceneManager.Instance.GetName("Menu"));
            Assert.Equal(string.Empty, SceneManager.Instance.GetName("Empty"));
            Assert.Equal(string.Empty, SceneManager.Instance.GetName("Other"));
        }

        [Fact]
        public void ASecondSceneManagerInitializerKeepsTheFirstSettings()
        {
            // SceneManager is initialised directly first. The initializer built afterwards carries
            // a blank settings instance, and the assertion expects the first settings to stay in
            // effect.
            SceneManager.Initialize(Resources.Load<SceneSettings>("Tests/Scenes"));
            Host.Build(() => Create<SceneManagerInitializer>().m_SceneSettings = ScriptableObject.CreateInstance<SceneSettings>());

            Assert.Equal("Menu_Phone_X3", SceneManager.Instance.GetName("Menu"));
        }

        [Fact]
        public void BundlesAreDownloadedWithTheirDependenciesAndVariantsAndAssetsLoaded()
        {
            // A fresh GUID-named folder keeps runs apart, and the finally block deletes it with
            // all its files.
            var repository = Path.Combine(Path.GetTempPath(), "bundles-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(repository);
            // The manifest lists ui.sd and ui.hd as two variants of ui, and only ui.hd depends on
            // shared; extra has no dependencies. No file is written for ui.sd.
            File.WriteAllText(Path.Combine(repository, "Repo"), @"{""assets"": {""AssetBundleManifest"": {""type"": ""UnityEngine.AssetBundleManifest"", ""fields"": {""m_Bundles"": [
                {""Name"": ""ui.sd"", ""Hash"": ""1""}, {""Name"": ""ui.hd"", ""Hash"": ""2"", ""Dependencies"": [""shared""]}, {""Name"": ""shared"", ""Hash"": ""3""}, {""Name"": ""extra"", ""Hash"": ""4""}]}}}}");
            File.WriteAllText(Path.Combine(repository, "ui.hd"), @"{""assets"": {""Button"": {""name"": ""Button""}}}");
            File.WriteAllText(Path.Combine(repository, "shared"), @"{""assets"": {""Font"": {""name"": ""Font""}}}");
            File.WriteAllText(Path.Combine(repository, "extra"), @"{""assets"": {}}");
            try
            {
                // ManifestFileName first names a file that does not exist, so the first manifest
                // download runs against a missing file before the name is switched to Repo.
                var settings = new AssetBundleManagerSettings { RepositoryPath = "file://" + repository, ManifestFileName = "Missing" };
                // The variant order sets preference: hd comes first, so ui resolves to ui.hd and
                // pulls shared in as a dependency.
                settings.SetAssetBundleVariants("ui", new[] { "hd", "sd" });
                Assert.True(AssetBundleManager.Initialize(settings));
                AssetBundleManager.DownloadAssetBundleManifest();
                Host.Advance(0.5f);
                settings.ManifestFileName = "Repo";

                var manifest = AssetBundleManager.DownloadAssetBundleManifest();
                Host.Advance(0.5f);
                Assert.True(manifest.IsDone && !manifest.IsError);
                // u is not a bundle in the manifest, so DownloadAssetBundle returns null instead
                // of an operation.
                Assert.Null(AssetBundleManager.DownloadAssetBundle("u"));
                var downloads = AssetBundleManager.DownloadAssetBundleWithDependencies("ui");
                // Two operations are expected: ui.hd and its dependency shared. The repeated call
                // and the extra call that follow must add no duplicate, which the three-key check
                // below confirms.
                Assert.Equal(2, downloads.Count);
                AssetBundleManager.DownloadAssetBundleWithDependencies("ui");
                AssetBundleManager.DownloadAssetBundle("extra");
                Host.Advance(6);

                // Keys are the logical names, so the variant bundle appears as ui, not ui.hd.
                Assert.Equal(new[] { "ui", "shared", "extra" }, AssetBundleManager.DownloadedAssetBundles.Keys);
                var load = (LoadAssetOperation)AssetBundleManager.LoadAsset("ui", "Button");
                Host.Advance(1);
                Assert.True(load.IsDone);
                Assert.Equal("Button", load.AssetBundleRequest.asset.name);
                Assert.Null(AssetBundleManager.LoadAsset("other", "Button"));

                // The flag is changed on the settings object already passed to Initialize, and the
                // test expects later calls to see it. In simulation mode an unknown bundle name
                // still completes with progress 1.
                settings.SimulationMode = true;
                var simulated = AssetBundleManager.DownloadAssetBundle("anything");
                Host.Advance(6);
                Assert.True(simulated.IsDone);
                Assert.Equal(1f, simulated.Progress);
            }
            finally
            {
                Directory.Delete(repository, true);
            }
        }

        [Fact]
        public void AResourceLoadsRaisesItsEventsAndUnloads()
        {
            // Host.Set writes the initialiser's settings field by name, since the field is not
            // public.
            Host.Build(() => Host.Set(Create<ResourceManagerInitialiser>(), "m_resourceManagerSettings", Resources.Load<ResourceManagerSettings>("Tests/ResourceSettings")));
            var loaded = new List<Resource>();
            var unloaded = new List<Resource>();
            // The handlers are held in locals so the very same delegate instances can be removed
            // in the finally block.
            System.Action<Resource> onLoaded = loaded.Add;
            System.Action<Resource> onUnloaded = unloaded.Add;
            ResourceEvents.OnResourceLoadedEvent += onLoaded;
            ResourceEvents.OnResourceUnloadedEvent += onUnloaded;
            try
            {
                var resource = ResourceManager.Instance.GetResource("Tests", "Box");
                resource.LoadAsync();
                // Loading is asynchronous: right after LoadAsync the resource is not loaded, and
                // the loaded event arrives only after simulated time passes.
                Assert.False(resource.IsLoaded);
                Host.Advance(0.2f);

                Assert.Equal(new[] { resource }, loaded);
                Assert.Equal("Box", resource.Asset.name);
                resource.Unload();
                Assert.False(resource.IsLoaded);
                Assert.Equal(new[] { resource }, unloaded);

                // A resource with no asset behind it raises no loaded event, so the list still
                // holds one entry.
                ResourceManager.Instance.GetResource("Tests", "Missing").LoadAsync();
                Host.Advance(0.2f);
                Assert.Single(loaded);

                var group = ResourceManager.Instance.GetResourceGroup("Tests");
                // After removal the resource's Group is null, and looking it up by name in that
                // group throws InvalidOperationException rather than returning null.
                group.RemoveResource(resource);
                Assert.Null(resource.Group);
                Assert.Throws<System.InvalidOperationException>(() => group.GetResource("Box"));
            }
            finally
            {
                ResourceEvents.OnResourceLoadedEvent -= onLoaded;
                ResourceEvents.OnResourceUnloadedEvent -= onUnloaded;
            }
        }
    }
}
