/*
 * Fills WrapperTypeQueue from a Parse table at startup. On Awake the object is hidden from the
 * hierarchy. With auto-load on and the wrapper type PARSE, a coroutine waits for ParseWrapper to
 * connect and queries the table. It enqueues each row's wrapper type names under that row's queue
 * name, and then the component destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Parse;

namespace Cyvatix.WebServices
{
    public class WrapperTypeQueueController : MonoBehaviour
    {
        #region Inspector
        /// <summary>
        /// When false, Awake destroys the component straight away and nothing is loaded.
        /// </summary>
        [Tooltip("Автоматическая загрузка из базы данных.")]
        [SerializeField]
        public bool m_autoLoadFromDB = true;

        /// <summary>
        /// Parse class name queried for rows; each row needs a queueName string and a wrapperTypes
        /// array.
        /// </summary>
        [Tooltip("Имя таблицы из базы данных.")]
        [SerializeField]
        public string m_tableNameFromDB = "WrapperTypeQuene";

        /// <summary>
        /// Only PARSE has a case in Awake; any other value starts no routine and leaves the
        /// component in place.
        /// </summary>
        [Tooltip("Тип враппера.")]
        [HideInInspector, SerializeField]
        public WrapperType m_wrapperType = WrapperType.PARSE;
        #endregion


        #region Unity Methods
        private void Awake()
        {
            gameObject.hideFlags = HideFlags.HideInHierarchy;

            if (m_autoLoadFromDB)
            {
                IEnumerator l_routine = null;

                switch (m_wrapperType)
                {
                    case WrapperType.PARSE:
                        {
                            l_routine = LoadFromParse(() =>
                            {
                                Destroy(this);
                            });
                        }
                        break;
                }

                if (l_routine != null)
                {
                    StartCoroutine(l_routine);
                }
            }
            else
            {
                Destroy(this);
            }
        }
        #endregion


        #region Private Methods
        IEnumerator LoadFromParse(Action onResult)
        {
            int tryCount = 0;
            // Checks the connection up to six times. After five failed waits of 2 s, about 10 s in
            // all, the routine stops without calling onResult, so the component is not destroyed
            // and no queue is filled.
            while (!ParseWrapper.Instance.IsConnected)
            {
                if (tryCount == 5)
                {
                    yield break;
                }
                yield return new WaitForSeconds(2f);
                tryCount++;
            }

            ParseQuery<ParseObject> l_requestData = ParseObject.GetQuery(m_tableNameFromDB);

            // Work continues in SelectRows' callback; when result is false nothing is enqueued and
            // onResult is not called.
            ParseWrapper.Instance.SelectRows(l_requestData, (result, responseData) =>
            {
                if (result)
                {
                    var elements = responseData as System.Collections.ObjectModel.ReadOnlyCollection<ParseObject>;

                    foreach (var element in elements)
                    {
                        // Rows missing either field are logged and skipped; the remaining rows are
                        // still processed.
                        if (!element.ContainsKey("queueName"))
                        {
                            Debug.LogErrorFormat("У объекта из таблицы '{0}' не задан параметр '{1}'.", m_tableNameFromDB, "queueName");
                            continue;
                        }

                        string l_queueName = element.Get<string>("queueName");

                        if (!element.ContainsKey("wrapperTypes"))
                        {
                            Debug.LogErrorFormat("У объекта из таблицы '{0}' не задан параметр '{1}'.", m_tableNameFromDB, "wrapperTypes");
                            continue;
                        }

                        var row = element.Get<List<object>>("wrapperTypes");

                        // Entries are enqueued in array order, so the first name in a row comes
                        // out of Dequeue first.
                        foreach (var rowElement in row)
                        {
                            string name = Convert.ToString(rowElement);

                            try
                            {
                                // Enum.Parse is case-sensitive and also accepts numeric strings;
                                // names it cannot parse throw, and the catch logs them and moves
                                // on to the next entry.
                                WrapperType wrapperType = (WrapperType)Enum.Parse(typeof(WrapperType), name);
                                WrapperTypeQueue.Instance.Enqueue(l_queueName, wrapperType);
                            }
                            catch
                            {
                                Debug.LogErrorFormat("Не удалось преобразовать значение '{0}' в WrapperType.", name);
                                continue;
                            }
                        }

                    }

                    onResult();
                }
            });
        }
        #endregion
    }
}
