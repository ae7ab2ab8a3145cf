using System.Collections.Generic;
using Client.Common;
using Client.GameMain;
using Client.Logic;
using Client.Logic.GameMode;
using Client.Scene;
using UnityEngine;

namespace norroliaClient
{
    /// <summary>
    /// The saved boards, in PlayerPrefs: the classic round's board and score, and the level
    /// being played with its board, score and remaining steps. A board is kept as
    /// "x,u,level,bombType,bombDir" entries separated by ';'.
    /// </summary>
    public class GameSaveMgr
    {
        public class NodeInfo
        {
            public int x_;
            public int u_;
            public int level_;
            public EnumBombletType bombType_;
            public EnumBombletDir bombDir_;
        }

        private static GameSaveMgr s_instance = null;
        public static GameSaveMgr Singleton
        {
            get
            {
                if (null == s_instance)
                {
                    s_instance = new GameSaveMgr();
                }
                return s_instance;
            }
        }

        private List<NodeInfo> m_listData = new List<NodeInfo>();
        private List<NodeInfo> m_listStepLimitData = new List<NodeInfo>();
        private int m_nScore = 0;
        private int m_nRemainStepCount = 0;

        /// <summary>
        /// The classic board read by ReadData.
        /// </summary>
        public List<NodeInfo> ListData { get { return m_listData; } }
        public List<NodeInfo> ListStepLimitData { get { return m_listStepLimitData; } }

        /// <summary>
        /// The score of the slot read last.
        /// </summary>
        public int Score { get { return m_nScore; } }
        public int RemainStepCount { get { return m_nRemainStepCount; } }

        public void ReadData(EnumGameModeType mode, bool bStepLimit)
        {
            if (bStepLimit)
            {
                RefreshStepLimitData(true);
                return;
            }
            m_listData = Parse(PlayerPrefs.GetString("ClassicBoard", ""));
            m_nScore = PlayerPrefs.GetInt("ClassicScore", 0);
        }

        /// <summary>
        /// Keeps the board and score as they are now: in the level slot, with the level's
        /// remaining steps, while a level is played, else in the classic slot. bSave false
        /// empties the slot. A won level saves once its board and score are cleared, so its slot
        /// keeps only the steps left over (bStepLimit false: the level is over).
        /// </summary>
        public void SaveData(bool bSave, bool bStepLimit)
        {
            string board = bSave ? Format(SceneManager.singleton.GetAllHexagonNodes()) : "";
            int score = bSave ? (int)PlayerRole.singleton.Score : 0;
            if (GameLogicManager.singleton.GameMode == EnumGameModeType.StepLimited)
            {
                PlayerPrefs.SetString("StepLimitBoard", board);
                PlayerPrefs.SetInt("StepLimitScore", score);
                PlayerPrefs.SetInt("StepLimitRemainStep", bSave ? GameModeStepLimit.Singleton.RemainStepCount : 0);
            }
            else
            {
                PlayerPrefs.SetString("ClassicBoard", board);
                PlayerPrefs.SetInt("ClassicScore", score);
            }
        }

        /// <summary>
        /// Loads the level slot; with false, for a level that starts fresh, an empty board and
        /// only the steps left over by the last level that ended. The slot stays as it is, so a
        /// level left unfinished (LastStaylevel) keeps its save and lends no steps.
        /// </summary>
        public void RefreshStepLimitData(bool bLoad)
        {
            m_listStepLimitData = Parse(bLoad ? PlayerPrefs.GetString("StepLimitBoard", "") : "");
            m_nScore = bLoad ? PlayerPrefs.GetInt("StepLimitScore", 0) : 0;
            m_nRemainStepCount = bLoad || PlayerPrefs.GetInt("LastStaylevel", 0) == 0 ? PlayerPrefs.GetInt("StepLimitRemainStep", 0) : 0;
        }

        private static string Format(List<HexagonNode> nodes)
        {
            List<string> entries = new List<string>();
            foreach (HexagonNode node in nodes)
            {
                entries.Add(string.Join(",", node.Pos.m_nX, node.Pos.m_nU, node.Level, (int)node.BombletType, (int)node.BombletDir));
            }
            return string.Join(";", entries);
        }

        private static List<NodeInfo> Parse(string text)
        {
            List<NodeInfo> list = new List<NodeInfo>();
            foreach (string entry in text.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                string[] v = entry.Split(',');
                list.Add(new NodeInfo
                {
                    x_ = int.Parse(v[0]),
                    u_ = int.Parse(v[1]),
                    level_ = int.Parse(v[2]),
                    bombType_ = (EnumBombletType)int.Parse(v[3]),
                    bombDir_ = (EnumBombletDir)int.Parse(v[4]),
                });
            }
            return list;
        }
    }
}
