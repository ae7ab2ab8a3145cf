using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// The level table, read once from Data/steplimitlevel and keyed by level number.
    /// </summary>
    public class DataSteplimitlevelManager
    {
        private static DataSteplimitlevelManager s_instance;

        private Dictionary<int, DataSteplimitlevel> m_dicLevel = new Dictionary<int, DataSteplimitlevel>();

        public static DataSteplimitlevelManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new DataSteplimitlevelManager();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Number of levels.
        /// </summary>
        public int Count
        {
            get { return m_dicLevel.Count; }
        }

        private DataSteplimitlevelManager()
        {
            foreach (DataSteplimitlevel row in DataTable.Load<DataSteplimitlevel>("Data/steplimitlevel"))
            {
                m_dicLevel[row.Level] = row;
            }
        }

        /// <summary>
        /// The level's row, or null when there is no such level.
        /// </summary>
        public DataSteplimitlevel GetDataByLevel(int level)
        {
            DataSteplimitlevel row = null;
            m_dicLevel.TryGetValue(level, out row);
            return row;
        }
    }
}
