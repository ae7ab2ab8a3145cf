// Stand-in for the Unity engine: the scene root list and the player loop (Awake/Start/Update, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// Driven by the host and the tests: one Step is one frame.
    public static class PlayerLoop
    {
        // Scene roots: GameObjects created with new (or cloned by Instantiate) that have no parent.
        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static bool s_inEndPass;

        /// Advances Time, runs Start (once) and Update of the active, enabled MonoBehaviours, then
        /// resumes coroutines; WaitForEndOfFrame ones last.
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject root in s_roots.ToArray())
            {
                CollectActive(root, behaviours);
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.m_started && IsRunnable(mb))
                {
                    mb.m_started = true;
                    MethodInfo start = FindMethod(mb.GetType(), "Start", 0);
                    if (start != null)
                    {
                        IEnumerator routine = Invoke(mb, start, null) as IEnumerator;
                        if (routine != null)
                        {
                            mb.StartCoroutine(routine);
                        }
                    }
                }
            }
            // Only Start and Update are looked up each frame; Unity also calls FixedUpdate,
            // LateUpdate and OnGUI, which this stub never invokes.
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.m_started && IsRunnable(mb))
                {
                    MethodInfo update = FindMethod(mb.GetType(), "Update", 0);
                    if (update != null)
                    {
                        Invoke(mb, update, null);
                    }
                }
            }

            ResumeCoroutines();
            s_inEndPass = true;
            try
            {
                ResumeCoroutines();
            }
            finally
            {
                s_inEndPass = false;
            }
        }

        private static bool IsRunnable(MonoBehaviour mb)
        {
            return mb && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        private static void CollectActive(GameObject go, List<MonoBehaviour> result)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (!ReferenceEquals(mb, null) && mb.enabled)
                {
                    result.Add(mb);
                }
            }
            foreach (Transform child in go.transform.m_children)
            {
                CollectActive(child.gameObject, result);
            }
        }

        internal static void CallAwake(MonoBehaviour mb)
        {
            // Only Awake is called here; Unity follows it with OnEnable for an enabled behaviour,
            // which this stub never calls.
            MethodInfo awake = FindMethod(mb.GetType(), "Awake", 0);
            if (awake != null)
            {
                Invoke(mb, awake, null);
            }
        }

        /// The named method on the type or its bases below MonoBehaviour, any visibility; with
        /// the preferred parameter count if there are several, else any with 0 or 1 parameter.
        internal static MethodInfo FindMethod(Type type, string name, int preferredParameters)
        {
            (Type, string, int) key = (type, name, preferredParameters);
            MethodInfo found;
            if (s_methods.TryGetValue(key, out found))
            {
                return found;
            }
            MethodInfo fallback = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    int count = m.GetParameters().Length;
                    if (count == preferredParameters && found == null)
                    {
                        found = m;
                    }
                    else if (count <= 1 && fallback == null)
                    {
                        fallback = m;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            found = found ?? fallback;
            s_methods[key] = found;
            return found;
        }

        /// Exceptions are reported through Debug.LogError and do not stop the loop (as in Unity).
        internal static object Invoke(MonoBehaviour mb, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            s_coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            for (int i = s_coroutines.Count - 1; i >= 0; i--)
            {
                if (ReferenceEquals(s_coroutines[i].m_owner, owner))
                {
                    s_coroutines[i].m_done = true;
                    s_coroutines.RemoveAt(i);
                }
            }
        }

        private static void Advance(Coroutine co)
        {
            object current;
            try
            {
                if (!co.m_routine.MoveNext())
                {
                    Finish(co);
                    return;
                }
                current = co.m_routine.Current;
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                Finish(co);
                return;
            }
            if (co.m_done)
            {
                return;
            }
            co.m_wait = current;
            co.m_waitFrame = Time.frameCount;
            co.m_waitInEndPass = s_inEndPass;
            WaitForSeconds seconds = current as WaitForSeconds;
            if (seconds != null)
            {
                co.m_waitUntil = Time.s_time + seconds.m_seconds;
            }
            IEnumerator nested = current as IEnumerator;
            if (nested != null)
            {
                co.m_wait = StartCoroutine(co.m_owner, nested);
            }
            Coroutine child = co.m_wait as Coroutine;
            if (child != null)
            {
                if (child.m_done)
                {
                    co.m_wait = null;
                }
                else
                {
                    child.m_waitingParent = co;
                }
            }
        }

        // Ends a coroutine that ran out (or threw); a parent waiting on it resumes at once.
        private static void Finish(Coroutine co)
        {
            if (co.m_done)
            {
                return;
            }
            co.m_done = true;
            s_coroutines.Remove(co);
            Coroutine parent = co.m_waitingParent;
            if (parent != null && !parent.m_done && ReferenceEquals(parent.m_wait, co))
            {
                Advance(parent);
            }
        }

        private static void ResumeCoroutines()
        {
            int frame = Time.frameCount;
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done)
                {
                    continue;
                }
                // Only a destroyed owner stops a coroutine in this stub; Unity also stops a
                // behaviour's coroutines when its GameObject is deactivated, while here they keep
                // resuming.
                if (!co.m_owner)
                {
                    co.m_done = true;
                    s_coroutines.Remove(co);
                    continue;
                }
                object wait = co.m_wait;
                bool ready;
                if (wait is WaitForEndOfFrame)
                {
                    ready = s_inEndPass && (co.m_waitFrame < frame || !co.m_waitInEndPass);
                }
                else if (s_inEndPass || wait is Coroutine)
                {
                    ready = false;
                }
                else if (wait is WaitForSeconds)
                {
                    ready = co.m_waitFrame < frame && Time.s_time >= co.m_waitUntil;
                }
                else
                {
                    ready = co.m_waitFrame < frame;
                }
                if (ready)
                {
                    Advance(co);
                }
            }
        }
    }
}
