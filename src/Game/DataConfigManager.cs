using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// The settings table, read once from Data/config and keyed by id.
    /// </summary>
    public class DataConfigManager
    {
        private static DataConfigManager s_instance;

        private Dictionary<string, DataConfig> m_dicConfig = new Dictionary<string, DataConfig>();

        public static DataConfigManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new DataConfigManager();
                }
                return s_instance;
            }
        }

        private DataConfigManager()
        {
            foreach (DataConfig row in DataTable.Load<DataConfig>("Data/config"))
            {
                m_dicConfig[row.Id] = row;
            }
        }

        /// <summary>
        /// The setting's row, or null when there is no such id.
        /// </summary>
        public DataConfig GetDataById(string id)
        {
            DataConfig row = null;
            if (id != null)
            {
                m_dicConfig.TryGetValue(id, out row);
            }
            return row;
        }
    }
}
