/*
 * A tile's data on the board: its level, its cell, the pooled object that shows it, and its
 * bomblet kind and direction. The fields are public and changed in place; a merge raises Level.
 */
using Common;

namespace Client.Scene
{
    /// <summary>
    /// A tile on (or bound for) a board cell.
    /// </summary>
    public class HexagonNode
    {
        public int Level;
        public CVector3 Pos;
        public HexagonItem hexagonItem;
        public EnumBombletType BombletType;
        public EnumBombletDir BombletDir;

        public HexagonNode(int level, CVector3 pos, HexagonItem item, EnumBombletType type, EnumBombletDir dir)
        {
            Level = level;
            Pos = pos;
            hexagonItem = item;
            BombletType = type;
            BombletDir = dir;
        }
    }
}
