using UnityEngine;

namespace Effect
{
    /// <summary>
    /// Plays Spine animations on its object. The art is not rebuilt: it records the animation
    /// playing and whether it loops.
    /// </summary>
    public class SpineAnimBaseBehaviour : MonoBehaviour
    {
        private string m_strCurrentAnim;
        private bool m_bLoop;

        /// <summary>
        /// Name of the animation playing, or null after ResetAnim.
        /// </summary>
        public string CurrentAnim
        {
            get { return m_strCurrentAnim; }
        }

        public bool Loop
        {
            get { return m_bLoop; }
        }

        public void SetAnim(string name, bool loop = false, int track = 0)
        {
            m_strCurrentAnim = name;
            m_bLoop = loop;
        }

        /// <summary>
        /// Stops the animation and returns to the setup pose.
        /// </summary>
        public void ResetAnim()
        {
            m_strCurrentAnim = null;
            m_bLoop = false;
        }
    }
}
