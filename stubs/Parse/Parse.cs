// Stand-in for the Parse .NET SDK: an in-memory backend with classes of rows and users; tasks complete on the next frame.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Parse
{
    public static class ParseClient
    {
        internal static string ApplicationId;

        static ParseClient()
        {
            Host.Resetting += () =>
            {
                ApplicationId = null;
                ParseObject.Reset();
                ParseUser.Reset();
            };
        }

        public static void Initialize(string applicationId, string dotnetKey)
        {
            // The .NET key is ignored in this stub; the real SDK sends it with its requests.
            ApplicationId = applicationId;
        }

        /// <summary>Completes the task on the next frame with the work's result, or faults it when offline, uninitialised or the work throws.</summary>
        internal static Task<T> Run<T>(Func<T> work)
        {
            var source = new TaskCompletionSource<T>();
            Host.NextFrame(() =>
            {
                try
                {
                    if (string.IsNullOrEmpty(ApplicationId)) throw new InvalidOperationException("You must call ParseClient.Initialize before using the Parse library.");
                    if (!Host.IsOnline) throw new InvalidOperationException("The network is not reachable.");
                    source.SetResult(work());
                }
                catch (Exception e)
                {
                    source.SetException(e);
                }
            });
            return source.Task;
        }
    }

    /// <summary>Host of the SDK's callbacks.</summary>
    public class ParseInitializeBehaviour : MonoBehaviour
    {
    }

    public class ParseObject
    {
        private static readonly Dictionary<string, List<ParseObject>> s_rows = new Dictionary<string, List<ParseObject>>();
        private static int s_nextId;

        private readonly Dictionary<string, object> m_data = new Dictionary<string, object>();

        internal static void Reset()
        {
            s_rows.Clear();
        }

        public ParseObject(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; private set; }

        public string ObjectId { get; private set; }

        public object this[string key]
        {
            get { return m_data[key]; }
            set { m_data[key] = value; }
        }

        public bool ContainsKey(string key)
        {
            return m_data.ContainsKey(key);
        }

        /// <summary>Converts as the SDK does: lists come back as List&lt;object&gt;.</summary>
        public T Get<T>(string key)
        {
            var value = m_data[key];
            if (typeof(T) == typeof(List<object>) && value is System.Collections.IEnumerable && !(value is string))
            {
                return (T)(object)((System.Collections.IEnumerable)value).Cast<object>().ToList();
            }
            return (T)Convert.ChangeType(value, typeof(T));
        }

        public static ParseQuery<ParseObject> GetQuery(string className)
        {
            return new ParseQuery<ParseObject>(className);
        }

        private static List<ParseObject> Rows(string className)
        {
            List<ParseObject> rows;
            if (!s_rows.TryGetValue(className, out rows)) s_rows[className] = rows = new List<ParseObject>();
            return rows;
        }

        /// <summary>A copy of this row as stored or fetched.</summary>
        private ParseObject Copy()
        {
            var copy = new ParseObject(ClassName) { ObjectId = ObjectId };
            foreach (var pair in m_data) copy.m_data[pair.Key] = pair.Value;
            return copy;
        }

        /// <summary>Inserts a new row, or replaces the stored row with the same id.</summary>
        public Task SaveAsync()
        {
            return ParseClient.Run(() =>
            {
                var rows = Rows(ClassName);
                // Ids come from a local counter (obj1, obj2 and so on) rather than from the
                // server.
                if (ObjectId == null) ObjectId = "obj" + (++s_nextId);
                rows.RemoveAll(r => r.ObjectId == ObjectId);
                rows.Add(Copy());
                return true;
            });
        }

        public Task DeleteAsync()
        {
            return ParseClient.Run(() =>
            {
                if (ObjectId == null || Rows(ClassName).RemoveAll(r => r.ObjectId == ObjectId) == 0) throw new InvalidOperationException("Object not found.");
                return true;
            });
        }

        internal static IEnumerable<ParseObject> Find(string className)
        {
            return new ReadOnlyCollection<ParseObject>(Rows(className).Select(r => r.Copy()).ToList());
        }
    }

    public class ParseQuery<T> where T : ParseObject
    {
        private readonly string m_className;

        internal ParseQuery(string className)
        {
            m_className = className;
        }

        public Task<IEnumerable<T>> FindAsync()
        {
            return ParseClient.Run(() => (IEnumerable<T>)ParseObject.Find(m_className));
        }
    }

    public class ParseUser : ParseObject
    {
        private static readonly Dictionary<string, string> s_passwords = new Dictionary<string, string>();

        public ParseUser() : base("_User")
        {
        }

        public string Username { get; set; }

        public string Password { get; set; }

        public static ParseUser CurrentUser { get; private set; }

        internal static new void Reset()
        {
            s_passwords.Clear();
            CurrentUser = null;
        }

        public Task SignUpAsync()
        {
            return ParseClient.Run(() =>
            {
                if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Password)) throw new InvalidOperationException("Username and password are required.");
                if (s_passwords.ContainsKey(Username)) throw new InvalidOperationException("Account already exists for this username.");
                s_passwords[Username] = Password;
                // The signed-up user gets no ObjectId and no stored row here, whereas the real SDK
                // saves the user object on the server.
                CurrentUser = this;
                return true;
            });
        }

        public static Task<ParseUser> LogInAsync(string username, string password)
        {
            return ParseClient.Run(() =>
            {
                string stored;
                if (username == null || !s_passwords.TryGetValue(username, out stored) || stored != password) throw new InvalidOperationException("Invalid username/password.");
                // Login returns a new user that holds only the username, with no ObjectId or saved
                // fields, where the real SDK gives back the stored user.
                return CurrentUser = new ParseUser { Username = username };
            });
        }

        public static void LogOut()
        {
            CurrentUser = null;
        }
    }
}
