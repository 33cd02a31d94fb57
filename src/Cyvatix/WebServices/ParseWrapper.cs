/*
 * Wraps the Parse client behind initialize, connect, authenticate and database calls. Each public
 * method only enqueues a matching private coroutine on m_coroutineQueue, and that coroutine
 * reports through an optional callback. Settings being non-null means initialized, IsConnected is
 * set once ParseClient.Initialize has run, and IsAuthenticated with UserName track the signed-in
 * user. The expected order is Initialize, Connect, sign-up or sign-in, then database calls; a
 * routine whose prerequisite is missing logs and reports false instead of throwing. Parse tasks
 * are polled by separate coroutines started through CoroutineManager.LaunchCoroutine, so a queued
 * routine can finish before its task does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cyvatix.Core;
using Parse;
using UnityEngine;

namespace Cyvatix.WebServices
{
    /// <summary>
    /// Обертка для работы с Parse.
    /// </summary>
    public class ParseWrapper : IAuthenticate, IConnection, IDatabase, IInitialization
    {
        /// <summary>
        /// Корутины.
        /// </summary>
        private readonly CoroutineQueue m_coroutineQueue = new CoroutineQueue();

        /// <summary>
        /// Компонент.
        /// </summary>
        private ParseInitializeBehaviour ParseInitializeBehaviour
        {
            // The component is looked up on every access rather than cached; ConnectRoutine treats
            // a null result as a failed connect.
            get { return SingletonComponent<ParseInitializeBehaviour>.Instance; }
        }

        #region Properties

        /// <summary>
        /// Поддерживается ли текущая платформа.
        /// </summary>
        public static bool IsSupported
        {
            // There is no platform check, so the initialiser always goes on to initialize Parse.
            get { return true; }
        }

        /// <summary>
        /// Экземпляр.
        /// </summary>
        public static ParseWrapper Instance
        {
            // All state below lives on this shared instance, so every caller sees the same
            // connection and login.
            get { return Singleton<ParseWrapper>.Instance; }
        }

        /// <summary>
        /// Настройки.
        /// </summary>
        public ParseSettings Settings { get; private set; }

        #endregion

        #region IInitialization

        /// <summary>
        /// Корутина инициализации.
        /// </summary>
        /// <param name="settings">Настройки.</param>
        /// <param name="onResult">Результат.</param>
        private IEnumerator InitializeRoutine(ScriptableObject settings, Action<bool> onResult = null)
        {
            // A repeat Initialize reports false and keeps the existing Settings;
            // ParseWrapperInitialiser avoids this by checking IsInitialized first.
            if (IsInitialized)
            {
                Debug.LogWarningFormat("Инициализация уже была выполнена.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            // The as-cast leaves Settings null for a null or non-ParseSettings argument. That also
            // keeps IsInitialized false, so a failed call can simply be repeated with valid
            // settings.
            Settings = settings as ParseSettings;
            if (Settings == null)
            {
                Debug.LogErrorFormat("Не удалось преобразовать параметр 'settings' к нужному типу.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            if (onResult != null)
                onResult(true);

            // The callback has already run by this point; the trailing yield only keeps the method
            // an iterator and adds one step before it ends.
            yield return null;
        }

        /// <summary>
        /// Корутина освобождения.
        /// </summary>
        /// <param name="onResult">Результат.</param>
        private IEnumerator ReleaseRoutine(Action<bool> onResult = null)
        {
            // Release before Initialize reports false and changes nothing.
            if (!IsInitialized)
            {
                Debug.LogWarningFormat("Инициализация не была выполнена.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            // Disconnect only enqueues DisconnectRoutine. IsConnected is therefore cleared later,
            // after this routine has cleared Settings and reported true.
            if (IsConnected)
                Disconnect();

            // Clearing Settings is what turns IsInitialized false; nothing here undoes
            // ParseClient.Initialize or signs the user out.
            Settings = null;

            if (onResult != null)
                onResult(true);

            yield return null;
        }

        /// <summary>
        /// Инициализировано ли.
        /// </summary>
        public bool IsInitialized
        {
            // Initialization state comes solely from Settings, so there is no separate flag to
            // keep in step.
            get { return Settings != null; }
        }

        /// <summary>
        /// Инициализировать.
        /// </summary>
        /// <param name="settings">Настройки.</param>
        /// <param name="onResult">Результат.</param>
        public void Initialize(ScriptableObject settings, Action<bool> onResult = null)
        {
            // Returns at once; onResult is called only when InitializeRoutine runs from the queue.
            m_coroutineQueue.Enqueue(InitializeRoutine(settings, onResult));
        }

        /// <summary>
        /// Освободить.
        /// </summary>
        /// <param name="onResult">Результат.</param>
        public void Release(Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(ReleaseRoutine(onResult));
        }

        #endregion

        #region IConnection

        /// <summary>
        /// Корутина подлючения.
        /// </summary>
        /// <param name="onResult">Результат.</param>
        private IEnumerator ConnectRoutine(Action<bool> onResult = null)
        {
            // Checks run in this order: initialized, not yet connected, network reachable, helper
            // component present. The first check that fails logs a message and reports false.
            if (!IsInitialized)
            {
                Debug.LogWarningFormat("Инициализация не была выполнена.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            // A repeat Connect reports false even though the wrapper is usable, which is why the
            // initialiser checks IsConnected before calling.
            if (IsConnected)
            {
                Debug.LogWarningFormat("Соединение уже было установлено.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            // Only Unity's reported reachability is tested; no request reaches the Parse server at
            // this step.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.LogErrorFormat("Сеть не доступна.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            // Reading the property here also creates or finds the singleton component before
            // ParseClient.Initialize is called.
            if (ParseInitializeBehaviour == null)
            {
                Debug.LogErrorFormat("Не удалось создать компонент 'ParseInitializeBehaviour'.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            // ParseClient.Initialize with the stored ApplicationId and DotnetKey is the whole
            // connection step, and IsConnected is a local flag set right after it.
            ParseClient.Initialize(Settings.ApplicationId, Settings.DotnetKey);
            IsConnected = true;
            if (onResult != null)
                onResult(true);

            yield return null;
        }

        /// <summary>
        /// Корутина отключения.
        /// </summary>
        /// <param name="onResult">Результат.</param>
        private IEnumerator DisconnectRoutine(Action<bool> onResult = null)
        {
            // Disconnect without a connection reports false.
            if (!IsConnected)
            {
                Debug.LogWarningFormat("Соединение не было установлено.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            // Only the local flag is cleared. IsAuthenticated and UserName keep their values, and
            // later database and sign-in calls report false until Connect runs again.
            IsConnected = false;
            if (onResult != null)
                onResult(true);

            yield return null;
        }

        /// <summary>
        /// Подключено ли.
        /// </summary>
        public bool IsConnected { get; private set; }

        /// <summary>
        /// Подключиться.
        /// </summary>
        /// <param name="onResult">Результат.</param>
        public void Connect(Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(ConnectRoutine(onResult));
        }

        /// <summary>
        /// Отключиться.
        /// </summary>
        /// <param name="onResult">Результат.</param>
        public void Disconnect(Action<bool> onResult = null)
        {
            // Returns at once; the flag changes only when DisconnectRoutine runs from the queue.
            m_coroutineQueue.Enqueue(DisconnectRoutine(onResult));
        }

        #endregion

        #region IAuthenticate

        /// <summary>
        /// Корутина регистрации.
        /// </summary>
        /// <param name="userName">Логин.</param>
        /// <param name="password">Пароль.</param>
        /// <param name="onResult">Результат.</param>
        private IEnumerator SignUpRoutine(string userName, string password, Action<bool> onResult = null)
        {
            // Sign-up needs only a connection and does not check IsAuthenticated, so it can run
            // while another user is signed in.
            if (!IsConnected)
            {
                Debug.LogErrorFormat("Соединение не было установлено.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            // The credentials go on a new ParseUser; the request itself is made in SignUpAsync.
            var parseUser = new ParseUser {Username = userName, Password = password};

            // The sign-up runs as its own coroutine, so this queued routine ends after one yield
            // whether or not the server has answered.
            CoroutineManager.LaunchCoroutine(SignUpAsync(parseUser, onResult));

            yield return null;
        }

        /// <summary>
        /// Регистрация.
        /// </summary>
        /// <param name="parseUser">Пользователь.</param>
        /// <param name="onResult">Результат.</param>
        /// <returns>Статус.</returns>
        private IEnumerator SignUpAsync(ParseUser parseUser, Action<bool> onResult)
        {
            // The task is polled on each resumption of the coroutine until it completes; the call
            // itself does not block.
            Task lTask = parseUser.SignUpAsync();

            while (!lTask.IsCompleted)
                yield return null;

            // A cancelled or faulted task reports false. Only the user name is logged, not the
            // task's exception.
            if (lTask.IsCanceled || lTask.IsFaulted)
            {
                Debug.LogWarningFormat("Не удалось создать пользователя '{0}'.", parseUser.Username);

                if (onResult != null)
                    onResult(false);
                yield break;
            }

            // Sign-up and a successful LogInAsync set UserName; sign-up does not set
            // IsAuthenticated.
            UserName = parseUser.Username;
            if (onResult != null)
                onResult(true);
        }

        /// <summary>
        /// Корутина входа.
        /// </summary>
        /// <param name="userName">Логин.</param>
        /// <param name="password">Пароль.</param>
        /// <param name="onResult">Результат.</param>
        private IEnumerator SignInRoutine(string userName, string password, Action<bool> onResult = null)
        {
            // Sign-in needs a connection and no current login.
            if (!IsConnected)
            {
                Debug.LogErrorFormat("Соединение не было установлено.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            // A second SignIn while authenticated reports false, so the caller must SignOut first
            // to switch users.
            if (IsAuthenticated)
            {
                Debug.LogWarningFormat("Вход в базу данных уже был выполнен.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            // As with sign-up, the login runs in a separate coroutine and this queued routine ends
            // without waiting for it.
            CoroutineManager.LaunchCoroutine(LogInAsync(userName, password, onResult));

            yield return null;
        }

        /// <summary>
        /// Вход в базу данных.
        /// </summary>
        /// <param name="userName">Логин.</param>
        /// <param name="password">Пароль.</param>
        /// <param name="onResult">Результат.</param>
        /// <returns>Статус.</returns>
        private IEnumerator LogInAsync(string userName, string password, Action<bool> onResult)
        {
            // The ParseUser returned by the task is not kept; only the name passed in is stored.
            Task<ParseUser> lTask = ParseUser.LogInAsync(userName, password);

            while (!lTask.IsCompleted)
                yield return null;

            if (lTask.IsCanceled || lTask.IsFaulted)
            {
                Debug.LogWarningFormat("Не удалось войти в базу данных.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            // IsAuthenticated is set only on this path, so after SignUp alone SignOut still
            // reports false.
            IsAuthenticated = true;
            UserName = userName;
            if (onResult != null)
                onResult(true);
        }

        /// <summary>
        /// Корутина выхода.
        /// </summary>
        /// <param name="onResult">Результат.</param>
        private IEnumerator SignOutRoutine(Action<bool> onResult = null)
        {
            // SignOut without a prior successful SignIn reports false and does not call
            // ParseUser.LogOut.
            if (!IsAuthenticated)
            {
                Debug.LogWarningFormat("Вход в базу данных не был выполнен.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            // ParseUser.LogOut is called before the local flags are cleared.
            ParseUser.LogOut();

            IsAuthenticated = false;

            // UserName becomes empty rather than null; before any sign-up or sign-in it holds the
            // auto-property default, null.
            UserName = string.Empty;

            if (onResult != null)
                onResult(true);

            yield return null;
        }

        /// <summary>
        /// Аутентифицирован ли.
        /// </summary>
        public bool IsAuthenticated { get; private set;}

        /// <summary>
        /// Имя пользователя
        /// </summary>
        public string UserName { get; private set; }

        /// <summary>
        /// Зарегистрировать.
        /// </summary>
        /// <param name="userName">Логин.</param>
        /// <param name="password">Пароль.</param>
        /// <param name="onResult">Результат.</param>
        public void SignUp(string userName, string password, Action<bool> onResult = null)
        {
            // Returns at once; the sign-up result arrives through onResult once the task has
            // completed.
            m_coroutineQueue.Enqueue(SignUpRoutine(userName, password, onResult));
        }

        /// <summary>
        /// Войти.
        /// </summary>
        /// <param name="userName">Логин.</param>
        /// <param name="password">Пароль.</param>
        /// <param name="onResult">Результат.</param>
        public void SignIn(string userName, string password, Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(SignInRoutine(userName, password, onResult));
        }

        /// <summary>
        /// Выйти.
        /// </summary>
        /// <param name="onResult">Результат.</param>
        public void SignOut(Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(SignOutRoutine(onResult));
        }

        #endregion

        #region IDatabase

        /// <summary>
        /// Добавить.
        /// </summary>
        /// <param name="requestData">Данные.</param>
        /// <param name="onResult">Результат.</param>
        public void InsertRows(object requestData, Action<bool> onResult = null)
        {
            // Inserting and updating both end in SaveAsync on the caller's ParseObject, so only
            // the object passed in tells them apart.
            m_coroutineQueue.Enqueue(InsertRowsRoutine(requestData, onResult));
        }

        /// <summary>
        /// Обновить.
        /// </summary>
        /// <param name="requestData">Данные.</param>
        /// <param name="onResult">Результат.</param>
        public void UpdateRows(object requestData, Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(UpdateRowsRoutine(requestData, onResult));
        }

        /// <summary>
        /// Удалить.
        /// </summary>
        /// <param name="requestData">Данные.</param>
        /// <param name="onResult">Результат.</param>
        public void DeleteRows(object requestData, Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(DeleteRowsRoutine(requestData, onResult));
        }

        /// <summary>
        /// Выбрать.
        /// </summary>
        /// <param name="requestData">Данные.</param>
        /// <param name="onResult">Результат.</param>
        public void SelectRows(object requestData, Action<bool, object> onResult = null)
        {
            // The two-argument callback receives the query result on success and null on any
            // failure.
            m_coroutineQueue.Enqueue(SelectRowsRoutine(requestData, onResult));
        }

        /// <summary>
        /// Корутина добавления.
        /// </summary>
        /// <param name="requestData">Данные.</param>
        /// <param name="onResult">Результат.</param>
        private IEnumerator InsertRowsRoutine(object requestData, Action<bool> onResult = null)
        {
            // Database routines require IsConnected only, not IsAuthenticated.
            if (!IsConnected)
            {
                Debug.LogErrorFormat("Соединение не было установлено.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            // requestData must be a ParseObject. Any other type, or null, reports false without a
            // network call.
            var parseObject = requestData as ParseObject;
            if (parseObject == null)
            {
                Debug.LogErrorFormat("Параметр 'requestData' не совместим с типом 'ParseObject'.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            // The save runs in its own coroutine; onResult fires from SaveAsync once the task has
            // completed.
            CoroutineManager.LaunchCoroutine(SaveAsync(parseObject, onResult));

            yield return null;
        }

        /// <summary>
        /// Корутина обновления.
        /// </summary>
        /// <param name="requestData">Данные.</param>
        /// <param name="onResult">Результат.</param>
        private IEnumerator UpdateRowsRoutine(object requestData, Action<bool> onResult = null)
        {
            // Same checks and path as InsertRowsRoutine.
            if (!IsConnected)
            {
                Debug.LogErrorFormat("Соединение не было установлено.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            var parseObject = requestData as ParseObject;
            if (parseObject == null)
            {
                Debug.LogErrorFormat("Параметр 'requestData' не совместим с типом 'ParseObject'.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            CoroutineManager.LaunchCoroutine(SaveAsync(parseObject, onResult));

            yield return null;
        }

        /// <summary>
        /// Корутина удаления.
        /// </summary>
        /// <param name="requestData">Данные.</param>
        /// <param name="onResult">Результат.</param>
        private IEnumerator DeleteRowsRoutine(object requestData, Action<bool> onResult = null)
        {
            if (!IsConnected)
            {
                Debug.LogErrorFormat("Соединение не было установлено.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            // Deletion accepts the same input as insert and update, a ParseObject, and hands it to
            // DeleteAsync instead.
            var parseObject = requestData as ParseObject;
            if (parseObject == null)
            {
                Debug.LogErrorFormat("Параметр 'requestData' не совместим с типом 'ParseObject'.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            CoroutineManager.LaunchCoroutine(DeleteAsync(parseObject, onResult));

            yield return null;
        }

        /// <summary>
        /// Сохранение объекта в базу данных.
        /// </summary>
        /// <param name="parseObject">Объект.</param>
        /// <param name="onResult">Результат.</param>
        /// <returns>Статус.</returns>
        private IEnumerator SaveAsync(ParseObject parseObject, Action<bool> onResult)
        {
            Task lTask = parseObject.SaveAsync();

            while (!lTask.IsCompleted)
                yield return null;

            // A cancelled or faulted save reports false and is logged; the task's exception is not
            // read.
            if (lTask.IsCanceled || lTask.IsFaulted)
            {
                Debug.LogWarningFormat("Не удалось сохранить объект в базу данных.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            if (onResult != null)
                onResult(true);
        }

        /// <summary>
        /// Удаление объекта из базы данных.
        /// </summary>
        /// <param name="parseObject">Объект.</param>
        /// <param name="onResult">Результат.</param>
        /// <returns>Статус.</returns>
        private IEnumerator DeleteAsync(ParseObject parseObject, Action<bool> onResult)
        {
            Task lTask = parseObject.DeleteAsync();

            while (!lTask.IsCompleted)
                yield return null;

            // A cancelled or faulted delete reports false; on success the object itself is left
            // for the caller to discard.
            if (lTask.IsCanceled || lTask.IsFaulted)
            {
                Debug.LogWarningFormat("Не удалось удалить объект из базы данных.");
                if (onResult != null)
                    onResult(false);
                yield break;
            }

            if (onResult != null)
                onResult(true);
        }

        /// <summary>
        /// Корутина выбоки.
        /// </summary>
        /// <param name="requestData">Данные.</param>
        /// <param name="onResult">Результат.</param>
        private IEnumerator SelectRowsRoutine(object requestData, Action<bool, object> onResult = null)
        {
            // Every failure path here calls onResult with false and null, so callers can treat a
            // null second argument as no data.
            if (!IsConnected)
            {
                Debug.LogErrorFormat("Соединение не было установлено.");
                if (onResult != null)
                    onResult(false, null);
                yield break;
            }

            // The cast succeeds only for ParseQuery<ParseObject>. Because generic classes are
            // invariant, a query typed to a ParseObject subclass fails it and reports false.
            var parseQuery = requestData as ParseQuery<ParseObject>;
            if (parseQuery == null)
            {
                Debug.LogErrorFormat("Параметр 'requestData' не совместим с типом 'ParseQuery<ParseObject>'.");
                if (onResult != null)
                    onResult(false, null);
                yield break;
            }

            // The query runs in its own coroutine, so this routine ends before any results arrive.
            CoroutineManager.LaunchCoroutine(FindAsync(parseQuery, onResult));

            yield return null;
        }

        /// <summary>
        /// Выбрать объекты из базы данных.
        /// </summary>
        /// <param name="parseQuery">Запрос.</param>
        /// <param name="onResult">Результат.</param>
        /// <returns>Статус.</returns>
        private IEnumerator FindAsync(ParseQuery<ParseObject> parseQuery, Action<bool, object> onResult)
        {
            // The resulting IEnumerable<ParseObject> is passed to the callback as object, so
            // callers must cast it back.
            Task<IEnumerable<ParseObject>> lTask = parseQuery.FindAsync();

            while (!lTask.IsCompleted)
                yield return null;

            if (lTask.IsCanceled || lTask.IsFaulted)
            {
                Debug.LogWarningFormat("Не удалось получить объект.");
                if (onResult != null)
                    onResult(false, null);
                yield break;
            }

            // Result is read only after cancellation and fault have been ruled out, so reading it
            // here does not throw.
            if (onResult != null)
                onResult(true, lTask.Result);
        }

        #endregion
    }
}
