// Stand-in for the Unity engine: Behaviour, MonoBehaviour and the coroutine yield types.
using System.Collections;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }
    }

    /// Awake runs in AddComponent, Start before the first Update, Update each frame while active
    /// and enabled (methods found by name, any visibility); see PlayerLoop.
    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;

        /// Runs the coroutine at once up to its first yield.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return PlayerLoop.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.StopCoroutines(this);
        }
    }

    public class YieldInstruction
    {
    }

    /// Waits the given time in scaled time (Time.time).
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    /// Resumes at the end of the current frame step.
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_routine;
        internal bool m_done;
        internal object m_wait;
        internal int m_waitFrame;
        internal bool m_waitInEndPass;
        internal double m_waitUntil;
        internal Coroutine m_waitingParent;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_routine = routine;
        }
    }
}
