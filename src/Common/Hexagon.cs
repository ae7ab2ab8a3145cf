using Client.UI;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// The board's grid: pointy-top hexagons of radius RADIUS, cell (x, y, u) with row u running
    /// from -3 at the top to 3 at the bottom, centred on the board root of DlgScene.
    /// </summary>
    public static class Hexagon
    {
        public const float RADIUS = 50f;
        public const int BOARD_RANGE = 3;
        private static readonly float s_fWidth = Mathf.Sqrt(3f) * RADIUS;

        public static Transform BoardRoot
        {
            get { return DlgScene.singleton.uiBehaviour.m_Texture_qipan.CachedTransform; }
        }

        public static bool IsOnBoard(CVector3 pos)
        {
            return Mathf.Abs(pos.m_nX) <= BOARD_RANGE && Mathf.Abs(pos.m_nY) <= BOARD_RANGE && Mathf.Abs(pos.m_nU) <= BOARD_RANGE;
        }

        /// <summary>
        /// The cell's centre in the board's local space (Self) or in world space (World).
        /// </summary>
        public static Vector3 GetHex3DPos(CVector3 pos, Space space)
        {
            Vector3 local = new Vector3(s_fWidth * (pos.m_nX + pos.m_nU * 0.5f), -1.5f * RADIUS * pos.m_nU, 0f);
            return space == Space.World ? BoardRoot.TransformPoint(local) : local;
        }

        /// <summary>
        /// The cell whose centre is nearest to the world point; false when that cell is off the
        /// board.
        /// </summary>
        public static bool GetHexIndexByPos(Vector2 pos, out int x, out int y)
        {
            Vector3 local = BoardRoot.InverseTransformPoint(pos);
            float fu = -local.y / (1.5f * RADIUS);
            float fx = local.x / s_fWidth - fu * 0.5f;
            float fy = -fx - fu;
            int rx = Mathf.RoundToInt(fx);
            int ry = Mathf.RoundToInt(fy);
            int ru = Mathf.RoundToInt(fu);
            float dx = Mathf.Abs(rx - fx);
            float dy = Mathf.Abs(ry - fy);
            float du = Mathf.Abs(ru - fu);
            if (dx > dy && dx > du)
            {
                rx = -ry - ru;
            }
            else if (dy > du)
            {
                ry = -rx - ru;
            }
            x = rx;
            y = ry;
            return IsOnBoard(new CVector3(rx, ry));
        }
    }
}
