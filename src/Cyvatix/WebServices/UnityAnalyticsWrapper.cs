/*
 * Implements IAnalytics with empty bodies: neither LogEvent overload sends anything or calls
 * onResult, and IsSupported always reports false. Instance returns the shared Singleton object.
 */
namespace Cyvatix.WebServices
{
    using System;
    using System.Collections.Generic;
    using Cyvatix.Core;
    using UnityEngine;

    /// <summary>
    /// Оболочка поверх UnityAnalytics.
    /// </summary>
	public class UnityAnalyticsWrapper : IAnalytics
    {
        public void LogEvent(string category,string action,Action<bool> onResult = null)
        {
        }
        
        public void LogEvent(string category,string action,Dictionary<string,string> parameters,Action<bool> onResult = null)
        {
        }

        public static bool IsSupported{get{return false;}}

        public static UnityAnalyticsWrapper Instance{get{return Singleton<UnityAnalyticsWrapper>.Instance;}}
    }
}
