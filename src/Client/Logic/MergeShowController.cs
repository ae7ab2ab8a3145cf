using System.Collections;
using Client.Common;
using Common;
using UnityEngine;

namespace Client.Logic
{
    /// <summary>
    /// The short show that follows a merge; the tool buttons wait for it to end.
    /// </summary>
    public class MergeShowController : Singleton<MergeShowController>
    {
        private const float SHOW_TIME = 0.5f;

        private float m_fShowLeft = 0f;

        public bool IsMergeShowing { get { return m_fShowLeft > 0f; } }

        public void StartShow()
        {
            m_fShowLeft = SHOW_TIME;
        }

        public void Update()
        {
            if (m_fShowLeft > 0f)
            {
                m_fShowLeft -= Time.deltaTime;
            }
        }

        public IEnumerator RewardGoldAniPlay() { throw new System.NotImplementedException(); }
        public IEnumerator RewardItemAniPlay(EnumItemType type) { throw new System.NotImplementedException(); }
        public IEnumerator RewardBombletAniPlay(int level) { throw new System.NotImplementedException(); }
    }
}
