using UnityEngine;

namespace Client.Logic
{
    /// <summary>
    /// The player's item stock, kept in PlayerPrefs as "Item" + id (none to start with).
    /// </summary>
    public class ItemManager : global::Common.Singleton<ItemManager>
    {
        private const string KeyPrefix = "Item";

        /// <summary>
        /// A snapshot of the item: its row and its current stock.
        /// </summary>
        public Item GetItemInfo(int id)
        {
            Item item = new Item();
            item.dataItem = global::Game.DataItemManager.Instance.GetDataById(id);
            item.number = GetNumber(id);
            return item;
        }

        /// <summary>
        /// Takes count items from the stock; false, and nothing taken, when fewer are held.
        /// </summary>
        public bool UseItem(int id, int count)
        {
            int number = GetNumber(id);
            if (number < count)
            {
                return false;
            }
            PlayerPrefs.SetInt(KeyPrefix + id, number - count);
            RefreshPanel();
            return true;
        }

        public void AddItemNumber(int id, int count)
        {
            PlayerPrefs.SetInt(KeyPrefix + id, GetNumber(id) + count);
            RefreshPanel();
        }

        /// <summary>
        /// The item panel shows the new counts.
        /// </summary>
        private static void RefreshPanel()
        {
            if (Client.UI.DlgController.singleton.Prepared)
            {
                Client.UI.DlgController.singleton.RefreshItemsNumber();
            }
        }

        private int GetNumber(int id)
        {
            return PlayerPrefs.GetInt(KeyPrefix + id, 0);
        }
    }
}
