using UnityEngine;

namespace Common
{
    public static class Hexagon
    {
        public static Vector3 GetHex3DPos(CVector3 pos, Space space)
        {
            throw new System.NotImplementedException();
        }

        public static bool GetHexIndexByPos(Vector2 pos, out int x, out int y)
        {
            throw new System.NotImplementedException();
        }
    }
}
