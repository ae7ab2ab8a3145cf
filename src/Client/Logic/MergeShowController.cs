using System.Collections;
using System.Collections.Generic;
using Client.Common;
using Client.Logic.GameMode;
using Client.Scene;
using Client.UI;
using Common;
using UnityEngine;

namespace Client.Logic
{
    /// <summary>
    /// The short show that follows a merge; the tool buttons wait for it to end, and in the level
    /// mode its end grants rewards and may end the level. Also the shows of the in-level rewards.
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
                if (m_fShowLeft <= 0f && GameLogicManager.singleton.GameMode == EnumGameModeType.StepLimited)
                {
                    GameModeStepLimit.Singleton.OnMergeShowComplete();
                }
            }
        }

        /// <summary>
        /// The gold is already added; the HUD shows it after the show.
        /// </summary>
        public IEnumerator RewardGoldAniPlay()
        {
            yield return new WaitForSeconds(SHOW_TIME);
            DlgStepLimitGame.singleton.RefreshGold();
        }

        /// <summary>
        /// Adds one of the item (the type's value is the item id).
        /// </summary>
        public IEnumerator RewardItemAniPlay(EnumItemType type)
        {
            ItemManager.singleton.AddItemNumber((int)type, 1);
            yield break;
        }

        /// <summary>
        /// Puts a bomblet of the level (1 small, 2 middle, 3 big), with a random direction, on a
        /// random board tile that has none; nothing when every tile has one.
        /// </summary>
        public IEnumerator RewardBombletAniPlay(int level)
        {
            List<HexagonNode> free = SceneManager.singleton.GetAllHexagonNodes().FindAll(n => n.BombletType == EnumBombletType.eBombletType_Undefined);
            if (free.Count > 0)
            {
                HexagonNode node = free[Random.Range(0, free.Count)];
                node.BombletType = (EnumBombletType)level;
                node.BombletDir = (EnumBombletDir)Random.Range((int)EnumBombletDir.eBombletDir_Angle0, (int)EnumBombletDir.eBombletDir_Angle120 + 1);
                node.hexagonItem.SetBomblet(node.BombletType);
            }
            yield break;
        }
    }
}
