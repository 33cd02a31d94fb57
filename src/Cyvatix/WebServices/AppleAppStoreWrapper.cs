/*
 * Shared purchase service reached through Instance. It implements IInitialization and IPurchase
 * with methods to initialize, request products, and purchase, consume or restore them, keyed by
 * alias. IsSupported and IsInitialized both report false, so AppleAppStoreWrapperInitialiser skips
 * initialization entirely.
 */
using System;
using System.Collections.Generic;
using Cyvatix.Core;

namespace Cyvatix.WebServices
{   
    public class AppleAppStoreWrapper : IInitialization, IPurchase
    {
        #region Properties
        public bool IsInitialized
        {
            get
            {
                return false;
            }
        }

        public static bool IsSupported
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the shared object held by Singleton&lt;AppleAppStoreWrapper&gt;.
        /// </summary>
        public static AppleAppStoreWrapper Instance
        {
            get
            {
                return Singleton<AppleAppStoreWrapper>.Instance;
            }
        }

        /// <summary>
        /// Only this class can assign Settings.
        /// </summary>
        public AppleAppStoreSettings Settings
        {
            get;
            private set;
        }
        #endregion

        #region Methods
        public void Initialize(UnityEngine.ScriptableObject settings, Action<bool> onResult = null)
        {
        }

        public void Release(Action<bool> onResult = null)
        {
        }

        public void RequestProducts(Action<bool, HashSet<string>> onResult = null)
        {
        }

        public void PurchaseProduct(string alias, Action<bool> onResult = null)
        {
        }

        public void ConsumeProduct(string alias, Action<bool> onResult = null)
        {
        }

        public void RestorePurchases(Action<bool, HashSet<string>> onResult = null)
        {
        }
        #endregion
    } 
}
