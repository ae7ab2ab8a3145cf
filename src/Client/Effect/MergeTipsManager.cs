namespace Client.Effect
{
    /// <summary>
    /// Merge hints on the board. Login calls Init once; the hint art is not rebuilt, so there is
    /// nothing to set up.
    /// </summary>
    public class MergeTipsManager : global::Common.Singleton<MergeTipsManager>
    {
        public void Init()
        {
        }
    }
}
