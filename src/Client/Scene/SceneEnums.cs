/*
 * Bomblet sizes and directions, and the two orders a waiting group can take.
 */
namespace Client.Scene
{
    public enum EnumBombletType
    {
        /// <summary>
        /// Zero means the tile has no bomblet and shows an empty bomblet label.
        /// </summary>
        eBombletType_Undefined = 0,
        eBombletType_Small = 1,
        eBombletType_Middle = 2,
        eBombletTyp_Big = 3,
    }

    public enum EnumBombletDir
    {
        eBombletDir_Undefined = 0,
        eBombletDir_Angle0,
        eBombletDir_Angle60,
        eBombletDir_Angle120,
    }

    public enum EnumHexagonDirection
    {
        Forward,
        Reverse,
    }
}
