using System;

namespace Cyvatix.Core
{
    /// <summary>
    /// Raising delegates and events that may have no subscribers: each form does nothing on null.
    /// </summary>
    public static class Extensions
    {
        public static void SafeInvoke(this Action action)
        {
            if (action != null)
            {
                action();
            }
        }

        public static void SafeInvoke<T>(this Action<T> action, T value)
        {
            if (action != null)
            {
                action(value);
            }
        }

        public static void SafeInvoke<T>(this EventHandler<T> handler, object sender, T e) where T : EventArgs
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }
}
