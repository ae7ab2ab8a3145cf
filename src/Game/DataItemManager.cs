using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// The item table, read once from Data/item and keyed by item id.
    /// </summary>
    public class DataItemManager
    {
        private static DataItemManager s_instance;

        private Dictionary<int, DataItem> m_dicItem = new Dictionary<int, DataItem>();

        public static DataItemManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new DataItemManager();
                }
                return s_instance;
            }
        }

        private DataItemManager()
        {
            foreach (DataItem row in DataTable.Load<DataItem>("Data/item"))
            {
                m_dicItem[row.Id] = row;
            }
        }

        /// <summary>
        /// The item's row, or null when there is no such item.
        /// </summary>
        public DataItem GetDataById(int id)
        {
            DataItem row = null;
            m_dicItem.TryGetValue(id, out row);
            return row;
        }
    }
}
