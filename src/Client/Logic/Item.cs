namespace Client.Logic
{
    /// <summary>
    /// An item as the player holds it: its table row (price) and how many are in stock.
    /// </summary>
    public class Item
    {
        /// <summary>The item's row in Data/item; null for an unknown id.</summary>
        public global::Game.DataItem dataItem;
        /// <summary>Number in stock.</summary>
        public int number;
    }
}
