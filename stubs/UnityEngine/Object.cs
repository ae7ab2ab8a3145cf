// Stand-in for the Unity engine: Object (name, implicit bool, Instantiate, Destroy) and Component.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_name;
        internal bool m_destroyed;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        // As in Unity, a destroyed object is false and compares equal to null.
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aAlive = a;
            bool bAlive = b;
            if (!aAlive || !bAlive)
            {
                return !aAlive && !bAlive;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : (other == null && !this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// Clones a GameObject hierarchy (or the GameObject of a Component); the clone is a scene root.
        public static Object Instantiate(Object original)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (ReferenceEquals(source, null))
            {
                Component comp = original as Component;
                if (ReferenceEquals(comp, null))
                {
                    throw new ArgumentException("Only a GameObject or a Component can be instantiated.");
                }
                source = comp.gameObject;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> sources = new List<Component>();
            GameObject clone = CloneNode(source, null, map, sources);
            PlayerLoop.s_roots.Add(clone);

            Assembly engine = typeof(Object).Assembly;
            foreach (Component src in sources)
            {
                Component dst = (Component)map[src];
                for (Type t = src.GetType(); t != null && t.Assembly != engine; t = t.BaseType)
                {
                    // Every instance field declared by the game's own types is copied, private and
                    // non-serialized ones too, unlike Unity, which copies only serialized fields.
                    // Engine base types are not walked, so Behaviour's enabled flag is copied by
                    // hand in CloneNode.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(src);
                        Object o = value as Object;
                        Object mapped;
                        if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped))
                        {
                            value = mapped;
                        }
                        f.SetValue(dst, value);
                    }
                }
            }
            foreach (Component src in sources)
            {
                MonoBehaviour mb = map[src] as MonoBehaviour;
                if (!ReferenceEquals(mb, null))
                {
                    // Awake runs on every cloned MonoBehaviour, inactive ones included, whereas
                    // Unity calls it only on clones that are active in the hierarchy.
                    PlayerLoop.CallAwake(mb);
                }
            }
            return map[original];
        }

        private static GameObject CloneNode(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
        {
            // The clone keeps the source's name, root included, unlike Unity, which appends
            // "(Clone)" to the name of the root clone.
            GameObject go = new GameObject(src.name, false);
            go.m_activeSelf = src.m_activeSelf;
            map[src] = go;
            Transform st = src.transform;
            Transform dt = go.transform;
            map[st] = dt;
            dt.localPosition = st.localPosition;
            dt.localScale = st.localScale;
            dt.localEulerAngles = st.localEulerAngles;
            if (parent != null)
            {
                dt.SetParent(parent);
            }
            foreach (Component c in src.m_components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy = go.AddComponentInternal(c.GetType(), false);
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    ((Behaviour)copy).enabled = b.enabled;
                }
                map[c] = copy;
                sources.Add(c);
            }
            foreach (Transform child in st.m_children)
            {
                CloneNode(child.gameObject, dt, map, sources);
            }
            return go;
        }

        public static void Destroy(Object o)
        {
            if (!o)
            {
                return;
            }
            // Unity defers destruction to the end of the current frame. Here the object is
            // detached, marked destroyed and, for a component, removed from its GameObject at
            // once, so it tests as null straight away.
            GameObject go = o as GameObject;
            if (!ReferenceEquals(go, null))
            {
                go.transform.Detach();
                go.MarkDestroyed();
                return;
            }
            Component comp = o as Component;
            if (!ReferenceEquals(comp, null))
            {
                if (comp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
                    return;
                }
                comp.gameObject.m_components.Remove(comp);
                MonoBehaviour mb = comp as MonoBehaviour;
                if (!ReferenceEquals(mb, null))
                {
                    PlayerLoop.StopCoroutines(mb);
                }
            }
            o.m_destroyed = true;
        }
    }

    public class Component : Object
    {
        private GameObject m_gameObject;

        internal void Attach(GameObject go)
        {
            m_gameObject = go;
        }

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }
}
