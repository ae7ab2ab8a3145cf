namespace Game
{
    /// <summary>
    /// One row of Data/text: a text key (a number or a name) and its English text.
    /// </summary>
    public class DataText
    {
        public string Id;
        public string Text;
    }
}
