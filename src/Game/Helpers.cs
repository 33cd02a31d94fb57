using UnityEngine;

namespace Game
{
    /// <summary>
    /// Small checks shared by the game's panels.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Whether the device has a network. Every caller passes false; the flag changes nothing.
        /// </summary>
        public static bool IsInternetReachable(bool verify)
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }

    /// <summary>
    /// How a panel simulates ads; serialized on the panels, no value is read.
    /// </summary>
    public enum AdSimulationMode
    {
        None
    }
}
