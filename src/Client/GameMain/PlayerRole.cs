using UnityEngine;

namespace Client.GameMain
{
    /// <summary>
    /// The player: the score of the current round and the gold, which is kept in PlayerPrefs
    /// ("Gold"; a new player starts with the config's InitGold).
    /// </summary>
    public class PlayerRole : global::Common.Singleton<PlayerRole>
    {
        private const string GoldKey = "Gold";

        private uint m_uScore;

        /// <summary>
        /// Score of the round being played.
        /// </summary>
        public uint Score
        {
            get { return m_uScore; }
            set { m_uScore = value; }
        }

        /// <summary>
        /// Gold paid shows on the level HUD at once; gold won shows there after its reward show.
        /// </summary>
        public uint Gold
        {
            get { return (uint)PlayerPrefs.GetInt(GoldKey, InitGold()); }
            set
            {
                bool bPaid = value < Gold;
                PlayerPrefs.SetInt(GoldKey, (int)value);
                if (bPaid && Client.UI.DlgStepLimitGame.singleton.IsVisible())
                {
                    Client.UI.DlgStepLimitGame.singleton.RefreshGold();
                }
            }
        }

        /// <summary>
        /// Starts a new round: the score goes back to 0. Gold is kept.
        /// </summary>
        public void Reset()
        {
            m_uScore = 0;
        }

        private static int InitGold()
        {
            int gold = 0;
            global::Game.DataConfig row = global::Game.DataConfigManager.Instance.GetDataById("InitGold");
            if (row == null || !int.TryParse(row.Value, out gold))
            {
                Debug.LogError("PlayerRole: config InitGold is missing or not an integer");
            }
            return gold;
        }
    }
}
