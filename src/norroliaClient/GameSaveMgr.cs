using System.Collections.Generic;
using Client.Common;

namespace norroliaClient
{
    public class GameSaveMgr
    {
        public class NodeInfo
        {
            public int x_;
            public int u_;
            public int level_;
            public Client.Scene.EnumBombletType bombType_;
            public Client.Scene.EnumBombletDir bombDir_;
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

        public int RemainStepCount { get { throw new System.NotImplementedException(); } }
        public int Score { get { throw new System.NotImplementedException(); } }
        public List<NodeInfo> ListStepLimitData { get { throw new System.NotImplementedException(); } }
        public void ReadData(EnumGameModeType mode, bool bStepLimit) { throw new System.NotImplementedException(); }
        public void SaveData(bool bSave, bool bStepLimit) { throw new System.NotImplementedException(); }
        public void RefreshStepLimitData(bool bLoad) { throw new System.NotImplementedException(); }
    }
}
