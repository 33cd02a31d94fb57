/*
 * Keeps a store's product catalogue as an asset: an InAppList value plus a list of product entries
 * found by name. Products are added either by name with default fields or as prepared entries.
 * Both Add overloads refuse a name already present, so names stay unique through this class. Each
 * entry holds purchase state whose setters enforce rules: IsLoaded depends on having an in-app
 * key, and IsBought only sticks for products that are permanent and available.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Cyvatix.WebServices
{
    [System.Serializable]
    public class StoreProductList : ScriptableObject
    {
        #region Inspector
        [SerializeField]
        private InAppList m_inApp;

        /// <summary>
        /// The order of this list sets the order of ProductNames and All, and lookups scan it from
        /// the start.
        /// </summary>
        [SerializeField]
        private List<Data> m_dataList = new List<Data>();
        #endregion

        /// <summary>
        /// Названия продуктов.
        /// </summary>
        public string[] ProductNames
        {
            // Builds a fresh array of names in list order on every read; a null name stays null in
            // the array.
            get
            {
                int l_count = m_dataList.Count;
                string[] l_names = new string[l_count];
                for (int i = 0; i < l_count; i++)
                {
                    l_names[i] = m_dataList[i].Name;
                }
                return l_names;
            }
        }

        /// <summary>
        /// Все продукты.
        /// </summary>
        public Data[] All
        {
            // ToArray gives a new array, so reordering it leaves the asset alone. Its Data
            // elements are the same objects as in the list, so changing them changes the asset.
            get
            {
                return m_dataList.ToArray();
            }
        }

        /// <summary>
        /// Информация о текущем магазине в зависимости от платформы.
        /// </summary>
        public InAppList CurrentInApp
        {
            get
            {
                return m_inApp;
            }
            set
            {
                m_inApp = value;
            }
        }

        /// <summary>
        /// Получить информацию о продукте.
        /// </summary>
        public Data GetData(string name)
        {
            // Linear scan returning the first entry whose Name equals name under ordinal string
            // equality, or null if none does; a null name matches an entry whose Name is null.
            foreach (var product in m_dataList)
            {
                if (product.Name == name)
                {
                    return product;
                }
            }
            return null;
        }

        /// <summary>
        /// Добавить новый продукт с информацией по умолчанию.
        /// </summary>
        public bool Add(string name)
        {
            // Returns false without any change when the name exists. Otherwise it appends a new
            // Data whose other fields keep their defaults, for example an empty Value and false
            // flags.
            if (GetData(name) != null)
            {
                return false;
            }
            Data l_product = new Data();
            l_product.Name = name;
            m_dataList.Add(l_product);
            return true;
        }

        /// <summary>
        /// Добавить новый продукт.
        /// </summary>
        public bool Add(Data product)
        {
            // Null entries and duplicate names are refused with false; an accepted entry is stored
            // by reference, not copied.
            if (product == null)
            {
                return false;
            }
            if (GetData(product.Name) != null)
            {
                return false;
            }
            m_dataList.Add(product);
            return true;
        }

        /// <summary>
        /// Product entry in which only the setters of IsLoaded and IsBought apply rules; every
        /// other property reads and writes its field directly.
        /// </summary>
        [System.Serializable]
        public class Data
        {
            [SerializeField]
            private string m_name;

            [SerializeField]
            private bool m_isAvailable;

            [SerializeField]
            private bool m_isPermanent;

            [SerializeField]
            private bool m_isBought;

            /// <summary>
            /// Product names stored as plain strings; this class does not resolve or check them.
            /// </summary>
            [SerializeField]
            private string[] m_productsToMakeAvailable;

            [SerializeField]
            private string[] m_productsInside;

            /// <summary>
            /// Hidden from the inspector together with the price below, so it is set through code
            /// or the serialised data; it also decides how IsLoaded behaves.
            /// </summary>
            [HideInInspector, SerializeField]
            private string m_inAppKey;

            [SerializeField, HideInInspector]
            private string m_price;

            [SerializeField]
            private string m_title;

            [SerializeField]
            private string m_description;

            [SerializeField]
            private bool m_isLoaded;

            [SerializeField]
            private string m_value = string.Empty;

            public string Name
            {
                get
                {
                    return m_name;
                }
                set
                {
                    m_name = value;
                }
            }

            public string InApp
            {
                get
                {
                    return m_inAppKey;
                }
                set
                {
                    m_inAppKey = value;
                }
            }

            public bool IsLoaded
            {
                get
                {
                    // A product with no in-app key (null, or empty as the asset stores it) counts
                    // as loaded, since there is nothing to fetch for it.
                    if (string.IsNullOrEmpty(m_inAppKey))
                    {
                        return true;
                    }
                    return m_isLoaded;
                }
                set
                {
                    // Writes are ignored while there is no in-app key, so the stored flag stays as
                    // it was until a key is set.
                    if (string.IsNullOrEmpty(m_inAppKey))
                    {
                        return;
                    }
                    m_isLoaded = value;
                }
            }

            public bool IsAvailable
            {
                get
                {
                    return m_isAvailable;
                }
                set
                {
                    m_isAvailable = value;
                }
            }

            public bool IsPermanent
            {
                get
                {
                    return m_isPermanent;
                }
                set
                {
                    m_isPermanent = value;
                }
            }

            /// <summary>
            /// Reads as false for any product that is not permanent, whatever is stored, and writes
            /// are dropped unless the product is both available and permanent. Example: with
            /// available true and permanent false, setting true leaves m_isBought as it was and the
            /// getter still returns false; making the product permanent later exposes that old
            /// stored flag.
            /// </summary>
            public bool IsBought
            {
                get
                {
                    if (!m_isPermanent)
                    {
                        return false;
                    }
                    return m_isBought;
                }
                set
                {
                    if (!m_isAvailable)
                    {
                        return;
                    }
                    if (m_isPermanent)
                    {
                        m_isBought = value;
                    }
                }
            }

            public string Title
            {
                get
                {
                    return m_title;
                }
                set
                {
                    m_title = value;
                }
            }

            public string Description
            {
                get
                {
                    return m_description;
                }
                set
                {
                    m_description = value;
                }
            }

            public string Price
            {
                get
                {
                    return m_price;
                }
                set
                {
                    m_price = value;
                }
            }

            public string[] ProductsToMakeAvailable
            {
                get
                {
                    return m_productsToMakeAvailable;
                }
                set
                {
                    m_productsToMakeAvailable = value;
                }
            }

            public string[] ProductsInside
            {
                get
                {
                    return m_productsInside;
                }
                set
                {
                    m_productsInside = value;
                }
            }

            public string Value
            {
                get
                {
                    return m_value;
                }
                set
                {
                    m_value = value;
                }
            }
        }
    }
}
