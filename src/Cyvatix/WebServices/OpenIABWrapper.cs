/*
 * Adapts the OpenIAB billing plugin to the Cyvatix initialization, connection and purchase
 * interfaces. Each public call passes a routine to a CoroutineQueue. The routine checks Settings,
 * IsConnected and IsWaitingResponse, stores the caller's callback in a field and starts an OpenIAB
 * request. The reply arrives through static OpenIABEventManager events, which ConnectRoutine
 * subscribes to and DisconnectRoutine removes. The handlers update the flags and texts of the
 * StoreProducts entries in Settings and then call the stored callback. Callers must initialize,
 * connect and request products before a purchase, and the routines refuse to start while
 * IsWaitingResponse is set.
 */
using Cyvatix.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Cyvatix.WebServices
{
    public class OpenIABWrapper : IConnection, IInitialization, IPurchase
    {
        /// <summary>
        /// Every public operation goes through this queue as an IEnumerator routine, so none of
        /// them does its work at the moment it is called.
        /// </summary>
        private CoroutineQueue m_coroutineQueue = new CoroutineQueue();

        /// <summary>
        /// The four callback fields start as no-op lambdas, so an event that arrives before any
        /// request has nothing to call. The routines later overwrite them with the caller's
        /// argument, which may be null, so every handler still checks for null before invoking.
        /// </summary>
        private Action<bool> m_onConnectResult = (a) => { };
        private Action<bool, HashSet<string>> m_onRequestProductsResult = (a, b) => { };
        private Action<bool> m_onPurchaseProductResult = (a) => { };
        private Action<bool, HashSet<string>> m_onRestorePurchasesResult = (a, b) => { };

        /// <summary>
        /// Collects the product names reported by OnTransactionRestoredEvent.
        /// OnRestoreSucceededEvent passes this same instance to the callback, not a copy, and this
        /// class only ever adds to it.
        /// </summary>
        private HashSet<string> m_restoredPurchases = new HashSet<string>();

        public OpenIABWrapper()
        {
        }

        #region IInitialization

        /// <summary>
        /// Initialization is tied to Settings: it becomes true once InitializeRoutine stores a
        /// settings object of the right type, and false again once ReleaseRoutine sets it to null.
        /// </summary>
        public bool IsInitialized
        {
            get { return Settings != null; }
        }

        public void Initialize(ScriptableObject settings, Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(InitializeRoutine(settings, onResult));
        }

        public void Release(Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(ReleaseRoutine(onResult));
        }

        #endregion // IInitialization

        #region IConnection

        /// <summary>
        /// Set to true only by OnBillingSupportedEvent. It is cleared by OnBillingNotSupportedEvent
        /// and DisconnectRoutine. RequestProducts, PurchaseProduct and RestorePurchases refuse to
        /// run while it is false.
        /// </summary>
        public bool IsConnected
        {
            get;
            private set;
        }

        public void Connect(Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(ConnectRoutine(onResult));
        }

        public void Disconnect(Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(DisconnectRoutine(onResult));
        }

        #endregion // IConnection

        #region IPurchase

        public void RequestProducts(Action<bool, HashSet<string>> onResult = null)
        {
            m_coroutineQueue.Enqueue(RequestProductsRoutine(onResult));
        }

        public void PurchaseProduct(string alias, Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(PurchaseProductRoutine(alias, onResult));
        }

        public void ConsumeProduct(string alias, Action<bool> onResult = null)
        {
        }

        public void RestorePurchases(Action<bool, HashSet<string>> onResult = null)
        {
            m_coroutineQueue.Enqueue(RestorePurchasesRoutine(onResult));
        }

        #endregion // IPurchase

        public static bool IsSupported
        {
            get { return true; }
        }

        public static OpenIABWrapper Instance
        {
            get { return Singleton<OpenIABWrapper>.Instance; }
        }

        /// <summary>
        /// Busy flag for the plugin. Routines set it before sending a request, and the matching
        /// success or failure handler clears it. While it is true, Connect, RequestProducts,
        /// PurchaseProduct and RestorePurchases report false at once.
        /// </summary>
        public bool IsWaitingResponse
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds the OpenIABSettings given to Initialize. Its StoreProducts lists are read by every
        /// handler to map SKUs to products, and they are changed in place to record loaded and
        /// bought state.
        /// </summary>
        public OpenIABSettings Settings
        {
            get;
            private set;
        }

        private OpenIABEventManager OpenIABEventManagerComponent
        {
            get { return SingletonComponent<OpenIABEventManager>.Instance; }
        }

        /// <summary>
        /// Last inventory returned by a successful query. PurchaseProductRoutine looks in it for an
        /// existing purchase when it re-consumes a product that is already bought. It stays null
        /// until RequestProducts succeeds.
        /// </summary>
        private OnePF.Inventory Inventory
        {
            get;
            set;
        }

        private HashSet<string> RestoredPurchases
        {
            get { return m_restoredPurchases; }
        }

        /// <summary>
        /// Marks bought every product whose Name is listed in the given product's ProductsInside,
        /// then recurses into each of those products. For example, if bundle A lists B and B lists
        /// C, buying A marks B and then C bought.
        /// </summary>
        private void UnlockInnerProducts(StoreProductList.Data product)
        {
            var innerProducts = Settings.StoreProducts.All.Where(l_data => product.ProductsInside.Contains(l_data.Name));
            foreach (var innerProduct in innerProducts)
            {
                innerProduct.IsBought = true;
                UnlockInnerProducts(innerProduct);
            }
        }

        #region OpenIAB Event Methods

        /// <summary>
        /// Reply to OpenIAB.init from ConnectRoutine. It marks the connection live, frees the busy
        /// flag and reports success to the callback stored by ConnectRoutine.
        /// </summary>
        private void OnBillingSupportedEvent()
        {
            Debug.Log("OnBillingSupportedEvent");

            IsConnected = true;
            IsWaitingResponse = false;

            if (m_onConnectResult != null)
            {
                m_onConnectResult(true);
            }
        }

        /// <summary>
        /// Reply to OpenIAB.init when billing cannot be used. The connection stays down, the busy
        /// flag is freed so Connect can be tried again, and the stored connect callback receives
        /// false.
        /// </summary>
        private void OnBillingNotSupportedEvent(string errorMessage)
        {
            Debug.Log("OnBillingNotSupportedEvent");

            IsConnected = false;
            IsWaitingResponse = false;

            if (m_onConnectResult != null)
            {
                m_onConnectResult(false);
            }

            Debug.LogWarningFormat(
                "Соединение не установлено. Сообщение: {0}.",
                errorMessage);
        }

        /// <summary>
        /// Handles the reply to queryInventory from RequestProductsRoutine. Each SKU is mapped to a
        /// product in two steps: first to the CurrentInApp entry with that SKU, then to the
        /// StoreProducts entry whose InApp equals that entry's Key. An SKU that misses either step
        /// is logged and skipped.
        /// </summary>
        private void OnQueryInventorySucceededEvent(OnePF.Inventory inventory)
        {
            // Cached so that PurchaseProductRoutine can later find the Purchase object it needs to
            // consume a product that is already bought.
            Inventory = inventory;

            var skuDetailsList = inventory.GetAllAvailableSkus();
            foreach (var skuDetails in skuDetailsList)
            {
                var l_inAppData = Settings.StoreProducts.CurrentInApp.All.FirstOrDefault(data => data.SKU == skuDetails.Sku);
                if (l_inAppData == null)
                {
                    Debug.LogWarningFormat(
                        "Не найден продукт с идентификатором '{0}'.",
                        skuDetails.Sku);

                    continue;
                }

                var l_storeProductData = Settings.StoreProducts.All.FirstOrDefault(data => data.InApp == l_inAppData.Key);
                if (l_storeProductData == null)
                {
                    Debug.LogWarningFormat(
                        "Не найден продукт с идентификатором '{0}'.",
                        skuDetails.Sku);

                    continue;
                }

                // Store texts and the price overwrite the local values. IsLoaded is what
                // PurchaseProductRoutine later requires before it allows a purchase.
                l_storeProductData.IsLoaded = true;
                l_storeProductData.Title = skuDetails.Title;
                l_storeProductData.Description = skuDetails.Description;
                l_storeProductData.Price = skuDetails.Price;
            }

            var purchases = inventory.GetAllPurchases();
            foreach (var purchase in purchases)
            {
                var l_inAppData = Settings.StoreProducts.CurrentInApp.All.FirstOrDefault(data => data.SKU == purchase.Sku);
                if (l_inAppData == null)
                {
                    Debug.LogWarningFormat(
                        "Не найден продукт с идентификатором '{0}'.",
                        purchase.Sku);

                    continue;
                }

                var l_storeProductData = Settings.StoreProducts.All.FirstOrDefault(data => data.InApp == l_inAppData.Key);
                if (l_storeProductData == null)
                {
                    Debug.LogWarningFormat(
                        "Не найден продукт с идентификатором '{0}'.",
                        purchase.Sku);

                    continue;
                }

                // Owned purchases mark the product and its direct ProductsInside entries bought.
                // Unlike UnlockInnerProducts, this loop does not descend into the contents of
                // those entries.
                l_storeProductData.IsBought = true;
                var innerProductsData = Settings.StoreProducts.All
                    .Where(data => l_storeProductData.ProductsInside.Contains(data.Name));
                foreach (var innerProductData in innerProductsData)
                {
                    innerProductData.IsBought = true;
                }
            }

            // The busy flag is cleared before the callback runs, so the callback can start another
            // request straight away.
            IsWaitingResponse = false;

            if (m_onRequestProductsResult != null)
            {
                // The reported set holds the names of every product with IsLoaded set. This
                // includes products flagged by earlier queries, because nothing here resets
                // IsLoaded.
                var loadedProductsAliases = Settings.StoreProducts.All.Where(data => data.IsLoaded).Select(data => data.Name).ToArray();
                m_onRequestProductsResult(true, new HashSet<string>(loadedProductsAliases));
            }
        }

        private void OnQueryInventoryFailedEvent(string errorMessage)
        {
            // The callback receives a null set on failure, not an empty one, so receivers must
            // check for null.
            IsWaitingResponse = false;

            if (m_onRequestProductsResult != null)
            {
                m_onRequestProductsResult(false, null);
            }
            Debug.LogWarningFormat(
                "Не удалось получить информацию о продуктах. Сообщение: {0}.",
                errorMessage);
        }

        /// <summary>
        /// Reply to purchaseProduct. The busy flag is freed first, so if the SKU maps to no product
        /// the method returns with nothing marked and no callback called.
        /// </summary>
        private void OnPurchaseSucceededEvent(OnePF.Purchase purchase)
        {
            IsWaitingResponse = false;

            var l_inAppData = Settings.StoreProducts.CurrentInApp.All.FirstOrDefault(data => data.SKU == purchase.Sku);
            if (l_inAppData == null)
            {
                Debug.LogWarningFormat(
                    "Не найден продукт с идентификатором '{0}'.",
                    purchase.Sku);

                return;
            }

            var l_storeProductData = Settings.StoreProducts.All.FirstOrDefault(data => data.InApp == l_inAppData.Key);
            if (l_storeProductData == null)
            {
                Debug.LogWarningFormat(
                    "Не найден продукт с идентификатором '{0}'.",
                    purchase.Sku);

                return;
            }

            l_storeProductData.IsBought = true;
            UnlockInnerProducts(l_storeProductData);

            if (m_onPurchaseProductResult != null)
            {
                m_onPurchaseProductResult(true);
            }

            // A product that is not permanent is consumed right after the purchase is reported.
            // IsWaitingResponse is set again, so further requests are refused until one of the
            // consume handlers answers.
            if (!l_storeProductData.IsPermanent)
            {
                IsWaitingResponse = true;

                OnePF.OpenIAB.consumeProduct(purchase);
            }
        }

        private void OnPurchaseFailedEvent(int errorCode, string errorMessage)
        {
            IsWaitingResponse = false;

            if (m_onPurchaseProductResult != null)
            {
                m_onPurchaseProductResult(false);
            }
            Debug.LogWarningFormat(
                "Не удалось совершить покупку продукта. Код ошибки: {0}. Сообщение: {1}.",
                errorCode, errorMessage);
        }

        /// <summary>
        /// Reply to consumeProduct. Clearing IsBought lets a consumable product be bought again.
        /// The products unlocked through ProductsInside keep their bought flag.
        /// </summary>
        private void OnConsumePurchaseSucceededEvent(OnePF.Purchase purchase)
        {
            IsWaitingResponse = false;

            var l_inAppData = Settings.StoreProducts.CurrentInApp.All.FirstOrDefault(data => data.SKU == purchase.Sku);
            if (l_inAppData == null)
            {
                Debug.LogWarningFormat(
                    "Не найден продукт с идентификатором '{0}'.",
                    purchase.Sku);

                return;
            }

            var l_storeProductData = Settings.StoreProducts.All.FirstOrDefault(data => data.InApp == l_inAppData.Key);
            if (l_storeProductData == null)
            {
                Debug.LogWarningFormat(
                    "Не найден продукт с идентификатором '{0}'.",
                    purchase.Sku);

                return;
            }

            l_storeProductData.IsBought = false;
        }

        /// <summary>
        /// Only frees the busy flag and logs the error. The product keeps IsBought set, so a later
        /// PurchaseProduct for it takes the already-bought path and tries to consume it again.
        /// </summary>
        private void OnConsumePurchaseFailedEvent(string errorMessage)
        {
            IsWaitingResponse = false;

            Debug.LogWarningFormat(
                "Не удалось сбросить статус продукта. Сообщение: {0}.",
                errorMessage);
        }

        /// <summary>
        /// Passes the accumulated RestoredPurchases set to the restore callback.
        /// </summary>
        private void OnRestoreSucceededEvent()
        {
            IsWaitingResponse = false;

            if (m_onRestorePurchasesResult != null)
            {
                m_onRestorePurchasesResult(true, RestoredPurchases);
            }
        }

        private void OnRestoreFailedEvent(string errorMessage)
        {
            IsWaitingResponse = false;

            if (m_onRestorePurchasesResult != null)
            {
                // Failure gives an empty set here, while the routines' guard failures give null.
                m_onRestorePurchasesResult(false, new HashSet<string>());
            }

            Debug.LogWarningFormat(
                "Не удалось восстановить покупки. Сообщение: {0}.",
                errorMessage);
        }

        /// <summary>
        /// Called once per restored transaction. The SKU goes through the same two-step mapping as
        /// the other handlers, and the product's Name is added to RestoredPurchases.
        /// </summary>
        private void OnTransactionRestoredEvent(string sku)
        {
            var l_inAppData = Settings.StoreProducts.CurrentInApp.All.FirstOrDefault(data => data.SKU == sku);
            if (l_inAppData == null)
            {
                Debug.LogWarningFormat(
                    "Не найден продукт с идентификатором '{0}'.",
                    sku);

                return;
            }

            var l_storeProductData = Settings.StoreProducts.All.FirstOrDefault(data => data.InApp == l_inAppData.Key);
            if (l_storeProductData == null)
            {
                Debug.LogWarningFormat(
                    "Не найден продукт с идентификатором '{0}'.",
                    sku);

                return;
            }

            RestoredPurchases.Add(l_storeProductData.Name);
        }

        #endregion // OpenIAB Event Methods

        /// <summary>
        /// The checks run in order: a null argument, an existing initialization, then the cast to
        /// OpenIABSettings. Each failure reports false and leaves earlier Settings untouched,
        /// except the cast failure, which leaves Settings null.
        /// </summary>
        private IEnumerator InitializeRoutine(ScriptableObject settings, Action<bool> onResult = null)
        {
            if (settings == null)
            {
                Debug.LogErrorFormat("Параметр 'settings' содержит ошибку.");

                if (onResult != null)
                {
                    onResult(false);
                }

                yield break;
            }

            // A second Initialize is refused even with the same settings. Release must run first.
            if (IsInitialized)
            {
                Debug.LogWarningFormat("Инициализация уже была выполнена.");

                if (onResult != null)
                {
                    onResult(false);
                }

                yield break;
            }

            // The as cast yields null for any other ScriptableObject type, so IsInitialized stays
            // false after this failure.
            Settings = settings as OpenIABSettings;
            if (Settings == null)
            {
                Debug.LogErrorFormat("Не удалось преобразовать параметр 'settings' к нужному типу.");

                if (onResult != null)
                {
                    onResult(false);
                }

                yield break;
            }

            if (onResult != null)
            {
                onResult(true);
            }

            yield return null;
        }

        /// <summary>
        /// Stops when Settings was never set. If the wrapper is connected, Disconnect only enqueues
        /// a DisconnectRoutine; it does not run it here.
        /// </summary>
        private IEnumerator ReleaseRoutine(Action<bool> onResult = null)
        {
            if (!IsInitialized)
            {
                Debug.LogWarningFormat("Инициализация не была выполнена.");

                yield break;
            }

            if (IsConnected)
            {
                Disconnect();
            }

            Settings = null;

            yield return true;
        }

        /// <summary>
        /// The guards are checked in this order: initialized, not already connected, not waiting,
        /// network reachable. Each one reports false and stops before anything is subscribed or
        /// sent.
        /// </summary>
        private IEnumerator ConnectRoutine(Action<bool> onResult = null)
        {
            if (!IsInitialized)
            {
                Debug.LogWarningFormat("Инициализация не была выполнена.");

                if (onResult != null)
                {
                    onResult(false);
                }
                
                yield break;
            }

            if (IsConnected)
            {
                Debug.LogWarningFormat("Соединение уже было установлено.");

                if (onResult != null)
                {
                    onResult(false);
                }

                yield break;
            }

            if (IsWaitingResponse)
            {
                Debug.LogWarningFormat("Библиотека ожидает ответ с сервера.");

                if (onResult != null)
                {
                    onResult(false);
                }

                yield break;
            }

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.LogErrorFormat("Сеть не доступна.");

                if (onResult != null)
                {
                    onResult(false);
                }

                yield break;
            }

            // The handlers are attached before OpenIAB.init is called, so the billing-supported or
            // not-supported reply has a receiver. DisconnectRoutine removes the same eleven
            // handlers.
            OpenIABEventManager.billingSupportedEvent += OnBillingSupportedEvent;
            OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupportedEvent;
            OpenIABEventManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceededEvent;
            OpenIABEventManager.consumePurchaseFailedEvent += OnConsumePurchaseFailedEvent;
            OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceededEvent;
            OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailedEvent;
            OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceededEvent;
            OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailedEvent;
            OpenIABEventManager.restoreSucceededEvent += OnRestoreSucceededEvent;
            OpenIABEventManager.restoreFailedEvent += OnRestoreFailedEvent;
            OpenIABEventManager.transactionRestoredEvent += OnTransactionRestoredEvent;

            var gameObject = OpenIABEventManagerComponent.gameObject;

            var l_store = string.Empty;
            var l_storeKeys = new Dictionary<string, string>();

            // Maps the configured StoreType to the plugin's Android store name. Only GOOGLE and
            // YANDEX also pass Settings.AppSignature as the key for that store. WINDOWS and NONE
            // are refused.
            if (Settings.StoreType == StoreType.WINDOWS || Settings.StoreType == StoreType.NONE)
            {
                Debug.LogErrorFormat("Указанный тип магазина не соответствует текущей платформе.");

                if (onResult != null)
                {
                    onResult(false);
                }

                yield break;
            }
            else if (Settings.StoreType == StoreType.APPLAND)
            {
                l_store = OnePF.OpenIAB_Android.STORE_APPLAND;
            }
            else if (Settings.StoreType == StoreType.APTOIDE)
            {
                l_store = OnePF.OpenIAB_Android.STORE_APTOIDE;
            }
            else if (Settings.StoreType == StoreType.AMAZON)
            {
                l_store = OnePF.OpenIAB_Android.STORE_AMAZON;
            }
            else if (Settings.StoreType == StoreType.GOOGLE)
            {
                l_store = OnePF.OpenIAB_Android.STORE_GOOGLE;
                l_storeKeys.Add(OnePF.OpenIAB_Android.STORE_GOOGLE, Settings.AppSignature);
            }
            else if (Settings.StoreType == StoreType.NOKIA)
            {
                l_store = OnePF.OpenIAB_Android.STORE_NOKIA;
            }
            else if (Settings.StoreType == StoreType.SAMSUNG)
            {
                l_store = OnePF.OpenIAB_Android.STORE_SAMSUNG;
            }
            else if (Settings.StoreType == StoreType.SKUBIT)
            {
                l_store = OnePF.OpenIAB_Android.STORE_SKUBIT;
            }
            else if (Settings.StoreType == StoreType.SKUBIT_TEST)
            {
                l_store = OnePF.OpenIAB_Android.STORE_SKUBIT_TEST;
            }
            else if (Settings.StoreType == StoreType.SLIDEME)
            {
                l_store = OnePF.OpenIAB_Android.STORE_SLIDEME;
            }
            else if (Settings.StoreType == StoreType.YANDEX)
            {
                l_store = OnePF.OpenIAB_Android.STORE_YANDEX;
                l_storeKeys.Add(OnePF.OpenIAB_Android.STORE_YANDEX, Settings.AppSignature);
            }

            // The timeouts are in milliseconds according to their field names: 20000 is 20 seconds
            // for the inventory check and 10000 is 10 seconds for discovery. Inventory checking at
            // init is switched off, and products are queried through RequestProducts. Both the
            // available and the preferred store lists contain only the chosen store.
            var l_options = new OnePF.Options();
            l_options.checkInventoryTimeoutMs = 20000;
            l_options.discoveryTimeoutMs = 10000;
            l_options.checkInventory = false;
            l_options.verifyMode = OnePF.OptionsVerifyMode.VERIFY_ONLY_KNOWN;
            l_options.storeSearchStrategy = OnePF.SearchStrategy.INSTALLER_THEN_BEST_FIT;
            l_options.availableStoreNames = new string[] { l_store };
            l_options.prefferedStoreNames = new string[] { l_store };
            l_options.storeKeys = l_storeKeys;

            // The busy flag and the callback are stored before init is called, so the billing
            // event handlers find them when the reply comes.
            IsWaitingResponse = true;
            m_onConnectResult = onResult;

            OnePF.OpenIAB.init(l_options);

            yield return null;
        }

        /// <summary>
        /// Refuses when there is no connection. Otherwise it clears both state flags first, so
        /// later routines see the wrapper as disconnected even while the unbinding is still going
        /// on.
        /// </summary>
        private IEnumerator DisconnectRoutine(Action<bool> onResult = null)
        {
            if (!IsConnected)
            {
                Debug.LogWarningFormat("Соединение не было установлено.");
                
                if (onResult != null)
                {
                    onResult(false);
                }

                yield break;
            }

            IsConnected = false;
            IsWaitingResponse = false;

            OpenIABEventManager.billingSupportedEvent -= OnBillingSupportedEvent;
            OpenIABEventManager.billingNotSupportedEvent -= OnBillingNotSupportedEvent;
            OpenIABEventManager.consumePurchaseSucceededEvent -= OnConsumePurchaseSucceededEvent;
            OpenIABEventManager.consumePurchaseFailedEvent -= OnConsumePurchaseFailedEvent;
            OpenIABEventManager.queryInventorySucceededEvent -= OnQueryInventorySucceededEvent;
            OpenIABEventManager.queryInventoryFailedEvent -= OnQueryInventoryFailedEvent;
            OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceededEvent;
            OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailedEvent;
            OpenIABEventManager.restoreSucceededEvent -= OnRestoreSucceededEvent;
            OpenIABEventManager.restoreFailedEvent -= OnRestoreFailedEvent;
            OpenIABEventManager.transactionRestoredEvent -= OnTransactionRestoredEvent;

            // Called after the handlers are removed, so no billing event from this plugin reaches
            // the wrapper after disconnecting.
            OnePF.OpenIAB.unbindService();

            if (onResult != null)
            {
                onResult(true);
            }

            yield return null;
        }

        /// <summary>
        /// Needs a live connection and no pending request. It then sends every SKU from
        /// CurrentInApp in a single query, and OnQueryInventorySucceededEvent or
        /// OnQueryInventoryFailedEvent answers through the stored callback.
        /// </summary>
        private IEnumerator RequestProductsRoutine(Action<bool, HashSet<string>> onResult = null)
        {
            if (!IsConnected)
            {
                Debug.LogErrorFormat("Соединение не было установлено.");

                if (onResult != null)
                {
                    onResult(false, null);
                }

                yield break;
            }

            if (IsWaitingResponse)
            {
                Debug.LogWarningFormat("Библиотека ожидает ответ с сервера.");

                if (onResult != null)
                {
                    onResult(false, null);
                }

                yield break;
            }

            IsWaitingResponse = true;
            m_onRequestProductsResult = onResult;

            var l_skus = Settings.StoreProducts.CurrentInApp.All.Select(data => data.SKU).ToArray();

            OnePF.OpenIAB.queryInventory(l_skus);

            yield return null;
        }

        /// <summary>
        /// The alias is a StoreProducts Name. It must exist, be available, be loaded by a prior
        /// RequestProducts and map to a CurrentInApp entry whose Key equals the product's InApp.
        /// The first check that fails reports false.
        /// </summary>
        private IEnumerator PurchaseProductRoutine(string alias, Action<bool> onResult = null)
        {
            if (!IsConnected)
            {
                Debug.LogErrorFormat("Соединение не было установлено.");

                if (onResult != null)
                {
                    onResult(false);
                }

                yield break;
            }

            if (IsWaitingResponse)
            {
                Debug.LogWarningFormat("Библиотека ожидает ответ с сервера.");

                if (onResult != null)
                {
                    onResult(false);
                }

                yield break;
            }

            var l_storeProductData = Settings.StoreProducts.All.FirstOrDefault(data => data.Name == alias);
            if (l_storeProductData == null)
            {
                Debug.LogErrorFormat(
                    "Продукт с псевдонимом '{0}' не найден.",
                    alias);

                if (onResult != null)
                {
                    onResult(false);
                }

                yield break;
            }

            if (!l_storeProductData.IsAvailable)
            {
                Debug.LogErrorFormat(
                    "Продукт с псевдонимом '{0}' не доступен.",
                    alias);

                if (onResult != null)
                {
                    onResult(false);
                }

                yield break;
            }

            if (!l_storeProductData.IsLoaded)
            {
                Debug.LogErrorFormat(
                    "Продукт с псевдонимом '{0}' не загружен.",
                    alias);

                if (onResult != null)
                {
                    onResult(false);
                }

                yield break;
            }

            var l_inAppData = Settings.StoreProducts.CurrentInApp.All.FirstOrDefault(data => data.Key == l_storeProductData.InApp);
            if (l_inAppData == null)
            {
                Debug.LogErrorFormat(
                    "Продукт с псевдонимом '{0}' не найден.",
                    alias);

                if (onResult != null)
                {
                    onResult(false);
                }

                yield break;
            }

            // A product already marked bought is reported as a success without contacting the
            // store. If it is not permanent, the matching purchase from the cached Inventory is
            // consumed. This path does not set IsWaitingResponse or store the callback, and it
            // skips the consume when no inventory is cached or no purchase matches the SKU.
            if (l_storeProductData.IsBought)
            {
                Debug.LogWarningFormat(
                    "Продукт с псевдонимом '{0}' уже куплен и будет восстановлен.",
                    alias);

                if (onResult != null)
                {
                    onResult(true);
                }

                if (!l_storeProductData.IsPermanent)
                {
                    if (Inventory != null)
                    {
                        var l_purchases = Inventory.GetAllPurchases();
                        var l_purchase = l_purchases.FirstOrDefault(purchase => purchase.Sku == l_inAppData.SKU);
                        if (l_purchase != null)
                        {
                            OnePF.OpenIAB.consumeProduct(l_purchase);
                        }
                    }
                }

                yield break;
            }

            // For a new purchase, the callback is stored for OnPurchaseSucceededEvent or
            // OnPurchaseFailedEvent. The store is called with the product's SKU and an empty
            // second argument.
            IsWaitingResponse = true;
            m_onPurchaseProductResult = onResult;

            OnePF.OpenIAB.purchaseProduct(l_inAppData.SKU, string.Empty);

            yield return null;
        }

        /// <summary>
        /// After the same connection and busy checks as the other requests, the answer comes from
        /// local flags and not from the store.
        /// </summary>
        private IEnumerator RestorePurchasesRoutine(Action<bool, HashSet<string>> onResult = null)
        {
            if (!IsConnected)
            {
                Debug.LogErrorFormat("Соединение не было установлено.");

                if (onResult != null)
                {
                    onResult(false, null);
                }

                yield break;
            }

            if (IsWaitingResponse)
            {
                Debug.LogWarningFormat("Библиотека ожидает ответ с сервера.");

                if (onResult != null)
                {
                    onResult(false, null);
                }

                yield break;
            }

            // Only products that are both bought and permanent count as restorable. For example, a
            // bought consumable is left out. The callback receives a new set, not the
            // RestoredPurchases field.
            var l_aliases = Settings.StoreProducts.All
                .Where(data => data.IsBought)
                .Where(data => data.IsPermanent)
                .Select(data => data.Name)
                .ToArray();

            if (onResult != null)
            {
                onResult(true, new HashSet<string>(l_aliases));
            }
        }
    }
}
