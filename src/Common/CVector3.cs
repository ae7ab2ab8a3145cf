namespace Common
{
    /// <summary>
    /// A hex cell in cube coordinates: x + y + u = 0.
    /// </summary>
    public class CVector3
    {
        public int m_nX;
        public int m_nY;
        public int m_nU;

        public CVector3()
        {
        }

        public CVector3(int x, int y)
        {
            m_nX = x;
            m_nY = y;
            m_nU = -x - y;
        }
    }
}
