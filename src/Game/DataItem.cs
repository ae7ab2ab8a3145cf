namespace Game
{
    /// <summary>
    /// One row of Data/item: an item and its price in gold.
    /// </summary>
    public class DataItem
    {
        public int Id;
        public int Gold;
    }
}
