namespace Game
{
    /// <summary>
    /// One row of Data/config: a named setting, its value kept as text.
    /// </summary>
    public class DataConfig
    {
        public string Id;
        public string Value;
    }
}
