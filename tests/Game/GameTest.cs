using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests.Game
{
    /// <summary>
    /// A game launched through examples/Play's scenes, as on the device: the title, then the
    /// gameplay scene once sign-in has answered and the start routine has run.
    /// </summary>
    public abstract class GameTest : EngineTest
    {
        protected static void Launch()
        {
            Player.Launch();
            Host.Advance(5);
        }

        /// <summary>
        /// The app is closed and started again on the same device, its files kept; the services
        /// start afresh, set up by beforeLaunch where a test needs it.
        /// </summary>
        protected void Restart(System.Action beforeLaunch = null)
        {
            var bundle = Host.BundleIdentifier;
            Host.Reset();
            ForgetStatics();
            Host.BundleIdentifier = bundle;
            if (beforeLaunch != null) beforeLaunch();
            Launch();
        }

        protected static GameplaySceneController Controller { get { return GameplaySceneController.Instance; } }

        protected static string TextAt(string path)
        {
            return Player.Find(path).GetComponent<Text>().text;
        }

        protected static bool Shown(string path)
        {
            var go = Player.Find(path);
            return go != null && go.activeInHierarchy;
        }

        protected static T At<T>(string path) where T : Component
        {
            return Player.Find(path).GetComponent<T>();
        }

        protected static void SignInFails()
        {
            UnityEngine.SocialPlatforms.Local.SignInSucceeds = false;
        }

        protected static UnityEngine.SocialPlatforms.Local Service { get { return (UnityEngine.SocialPlatforms.Local)Social.Active; } }
    }
}
