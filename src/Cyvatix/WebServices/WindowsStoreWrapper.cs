/*
 * Implements IInitialization and IPurchase with no behaviour. Every method body is empty, so no
 * onResult callback is ever invoked, and IsInitialized and IsSupported always return false.
 * Settings has a private setter that nothing in the class assigns, so it stays null. Callers reach
 * the single object through Instance.
 */
namespace Cyvatix.WebServices
{
    using System;
    using System.Collections.Generic;
    using Cyvatix.Core;
    using UnityEngine;

    /// <summary>
    /// Оболочка поверх WindowsStore.
    /// </summary>
	public class WindowsStoreWrapper : IInitialization, IPurchase
    {
        public WindowsStoreSettings Settings{get;private set;}

        /// <summary>
        /// Because this is constant false, WindowsStoreWrapperInitialiser never takes its
        /// already-initialized branch.
        /// </summary>
        public bool IsInitialized{get{return false;}}

        public static bool IsSupported{get{return false;}}

        public static WindowsStoreWrapper Instance{get{return Singleton<WindowsStoreWrapper>.Instance;}}

        public void Initialize(ScriptableObject settings,Action<bool> onResult = null)
        {
        }

        public void Release(Action<bool> onResult = null)
        {
        }

        public void RequestProducts(Action<bool,HashSet<string>> onResult = null)
        {
        }

        public void PurchaseProduct(string alias,Action<bool> onResult = null)
        {
        }

        public void ConsumeProduct(string alias,Action<bool> onResult = null)
        {
        }

        public void RestorePurchases(Action<bool,HashSet<string>> onResult = null)
        {
        }
    }
}
