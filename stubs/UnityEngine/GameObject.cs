// Stand-in for the Unity engine (GameObject): a named object holding components in a hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_isAsset;
        internal bool m_dontDestroyOnLoad;
        private Transform m_transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var type in components) AddComponent(type);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_isAsset = asset;
            m_transform = new Transform();
            AttachComponent(m_transform);
            if (!asset) Host.Objects.Add(this);
        }

        public Transform transform { get { return m_transform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf || m_isAsset) return false;
                var parent = m_transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            Host.Refresh(this);
        }

        internal void AttachComponent(Component component)
        {
            component.m_gameObject = this;
            m_components.Add(component);
        }

        internal void ReplaceTransform(Transform transform)
        {
            var old = m_transform;
            transform.m_gameObject = this;
            transform.localPosition = old.localPosition;
            transform.localScale = old.localScale;
            transform.m_parent = old.m_parent;
            if (old.m_parent != null) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = transform;
            transform.m_children.AddRange(old.m_children);
            foreach (var child in old.m_children) child.m_parent = transform;
            m_components[m_components.IndexOf(old)] = transform;
            m_transform = transform;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (required != null && GetComponent(required) == null) AddComponent(required);
                }
            }
            var component = (Component)Activator.CreateInstance(type, true);
            Assets.InitSerialized(component, 0);
            if (component is Transform)
            {
                ReplaceTransform((Transform)component);
                return component;
            }
            AttachComponent(component);
            Host.Refresh(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return m_components.FirstOrDefault(c => !IsNull(c) && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return m_components.Where(c => !IsNull(c) && c is T).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            result.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.m_children.ToArray()) Collect(child.gameObject, includeInactive, result);
        }

        public T GetComponentInParent<T>()
        {
            return GetComponentsInParent<T>().FirstOrDefault();
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            for (var t = transform; t != null; t = t.parent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy) result.AddRange(t.gameObject.GetComponents<T>());
            }
            return result.ToArray();
        }

        public static GameObject Find(string name)
        {
            return Host.Objects.FirstOrDefault(go => !IsNull(go) && go.activeInHierarchy && go.name == name);
        }
    }
}
