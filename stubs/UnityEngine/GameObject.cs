// Stand-in for the Unity engine: GameObject (components, active flags, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        private readonly Transform m_transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        // inScene false: a prefab template (Resources) or a clone being built (Instantiate).
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.Attach(this);
            m_components.Add(m_transform);
            if (inScene)
            {
                PlayerLoop.s_roots.Add(this);
            }
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf)
                {
                    return false;
                }
                Transform parent = m_transform.parent;
                return ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            m_activeSelf = value;
            // Unity also calls OnDisable when an object is turned off and OnEnable when it is
            // turned back on; this stub calls neither, and turning an object off only stops the
            // coroutines of its MonoBehaviours.
            if (!value)
            {
                foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>(true))
                {
                    PlayerLoop.StopCoroutines(mb);
                }
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// Self first, then the children depth first; only active objects unless includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return default(T);
            }
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in m_transform.m_children)
            {
                found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> result = new List<T>();
            CollectInChildren(result, includeInactive);
            return result.ToArray();
        }

        private void CollectInChildren<T>(List<T> result, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_components)
            {
                if (c is T found)
                {
                    result.Add(found);
                }
            }
            foreach (Transform child in m_transform.m_children)
            {
                child.gameObject.CollectInChildren(result, includeInactive);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponentInternal(typeof(T), true);
        }

        public Component AddComponent(Type componentType)
        {
            return AddComponentInternal(componentType, true);
        }

        internal Component AddComponentInternal(Type componentType, bool awake)
        {
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType == typeof(Transform))
            {
                Debug.LogError("AddComponent: cannot add a component of type " + componentType.FullName);
                return null;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.Attach(this);
            m_components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            // Awake runs here even when the object is inactive, unlike Unity, which holds Awake
            // back until the object first becomes active in the hierarchy.
            if (awake && !ReferenceEquals(mb, null))
            {
                PlayerLoop.CallAwake(mb);
            }
            return c;
        }

        /// "A/B/C": the active scene root named A, then its child path. A name without '/' that is
        /// not a root is searched among all active objects.
        public static GameObject Find(string path)
        {
            string trimmed = path.TrimStart('/');
            int slash = trimmed.IndexOf('/');
            string first = slash < 0 ? trimmed : trimmed.Substring(0, slash);
            string rest = slash < 0 ? null : trimmed.Substring(slash + 1);
            List<GameObject> roots = new List<GameObject>(PlayerLoop.s_roots);
            foreach (GameObject root in roots)
            {
                if (root.name != first || !root.activeInHierarchy)
                {
                    continue;
                }
                if (rest == null)
                {
                    return root;
                }
                Transform t = root.transform.Find(rest);
                if (t != null && t.gameObject.activeInHierarchy)
                {
                    return t.gameObject;
                }
            }
            if (rest == null)
            {
                foreach (GameObject root in roots)
                {
                    GameObject found = FindActiveByName(root, first);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        private static GameObject FindActiveByName(GameObject go, string name)
        {
            if (!go.activeInHierarchy)
            {
                return null;
            }
            if (go.name == name)
            {
                return go;
            }
            foreach (Transform child in go.m_transform.m_children)
            {
                GameObject found = FindActiveByName(child.gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// Calls the named method (any visibility) on each MonoBehaviour of this object.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (ReferenceEquals(mb, null) || !mb)
                {
                    continue;
                }
                MethodInfo method = PlayerLoop.FindMethod(mb.GetType(), methodName, value != null ? 1 : 0);
                // A component with no method of that name is skipped silently here; Unity's
                // SendMessage, with its default options, logs an error when no component receives
                // the message.
                if (method == null)
                {
                    continue;
                }
                object[] args = method.GetParameters().Length == 1 ? new object[] { value } : null;
                PlayerLoop.Invoke(mb, method, args);
            }
        }

        /// <summary>
        /// No OnDestroy is called on the MonoBehaviours here, unlike Unity, which calls it when an
        /// object that was active is destroyed.
        /// </summary>
        internal void MarkDestroyed()
        {
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                child.gameObject.MarkDestroyed();
            }
            foreach (Component c in m_components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (!ReferenceEquals(mb, null))
                {
                    PlayerLoop.StopCoroutines(mb);
                }
                c.m_destroyed = true;
            }
            m_destroyed = true;
        }
    }
}
