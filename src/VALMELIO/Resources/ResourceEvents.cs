/*
 * Static hub for three resource events: loaded, loading progress and unloaded. Each event is
 * raised through its matching Invoke method, so any code can broadcast it and any code can listen.
 */
using System;

namespace VALMELIO.Resources
{
    public static class ResourceEvents
    {
        /// <summary>
        /// Starts with an empty handler, so the Invoke methods can call it with no null check even
        /// while nothing is subscribed.
        /// </summary>
        public static event Action<Resource> OnResourceLoadedEvent = (a) => { };

        public static void InvokeOnResourceLoadedEvent(Resource resource)
        {
            OnResourceLoadedEvent.Invoke(resource);
        }

        public static event Action<Resource, float> OnResourceUpdateLoadingProgressEvent = (a, b) => { };

        public static void InvokeOnResourceUpdateLoadingProgressEvent(Resource resource, float progress)
        {
            OnResourceUpdateLoadingProgressEvent.Invoke(resource, progress);
        }

        public static event Action<Resource> OnResourceUnloadedEvent = (a) => { };

        public static void InvokeOnResourceUnloadedEvent(Resource resource)
        {
            OnResourceUnloadedEvent.Invoke(resource);
        }
    }
}
