// Stand-in for the Unity engine's static services (Time, Debug, Application, SystemInfo, Screen, Camera) and attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>Every message logged since the last reset, in order (the host prints and tests read it).</summary>
        public static readonly List<string> Logged = new List<string>();

        /// <summary>Whether messages also go to the console.</summary>
        public static bool Echo = true;

        public static bool isDebugBuild { get { return Host.DebugBuild; } }

        private static void Write(LogType type, object message)
        {
            var line = (type == LogType.Log ? "" : type + ": ") + message;
            Logged.Add(line);
            if (Echo) Console.WriteLine(line);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

        /// <summary>Pauses the editor; a player ignores it.</summary>
        public static void Break() { Write(LogType.Warning, "Debug.Break"); }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform { get { return Host.Platform; } }

        public static string bundleIdentifier { get { return Host.BundleIdentifier; } }

        public static NetworkReachability internetReachability { get { return Host.InternetReachability; } }

        /// <summary>&lt;data root&gt;/&lt;bundleIdentifier&gt;/files, created as Unity does; the root comes from UNITY_DATA_ROOT, else the temp folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("UNITY_DATA_ROOT");
                if (string.IsNullOrEmpty(root)) root = Path.Combine(Path.GetTempPath(), "unity-data");
                var path = Path.Combine(root, bundleIdentifier, "files");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return LoadScene(levelName, false);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            return LoadScene(levelName, true);
        }

        private static AsyncOperation LoadScene(string levelName, bool additive)
        {
            if (!Host.HasScene(levelName))
            {
                Debug.LogError("Scene '" + levelName + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var operation = new AsyncOperation();
            operation.m_onComplete = () => Host.LoadScene(levelName, additive);
            Host.Operations.Add(operation);
            return operation;
        }

        internal static void Reset()
        {
            Host.Platform = RuntimePlatform.Android;
            Host.BundleIdentifier = "com.example.game";
            Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Host.DebugBuild = false;
        }
    }

    public static partial class Host
    {
        public static RuntimePlatform Platform = RuntimePlatform.Android;
        public static string BundleIdentifier = "com.example.game";
        public static NetworkReachability InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool DebugBuild;
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }

        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
    }
}

namespace UnityEngine
{
    public class Texture2D : Object
    {
    }
}
