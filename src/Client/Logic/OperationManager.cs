using System.Collections.Generic;
using Client.Scene;
using Common;
using UnityEngine;

namespace Client.Logic
{
    /// <summary>
    /// Follows the dragged group: the cells under its tiles, when all of them are free board
    /// cells.
    /// </summary>
    public class OperationManager : Singleton<OperationManager>
    {
        private readonly List<CVector3> m_listHexagonPos = new List<CVector3>();

        public List<CVector3> ListHexagonPos { get { return m_listHexagonPos; } }

        /// <summary>
        /// worldPos is where the group's base is. The first tile's cell is the one under it; the
        /// others follow in the group's row, on the other side when the group has been flipped.
        /// </summary>
        public void OnDrag(Vector3 worldPos)
        {
            m_listHexagonPos.Clear();
            HexagonHoverManager.singleton.Clear();
            List<HexagonItem> items = HexagonSet.singleton.ListHexagon;
            if (items.Count == 0)
            {
                return;
            }
            int sign = HexagonSet.singleton.IsDirectReverse ? -1 : 1;
            Vector3 offset = items[0].TransformCached.localPosition;
            int x, y;
            Hexagon.GetHexIndexByPos(new Vector2(worldPos.x + sign * offset.x, worldPos.y + sign * offset.y), out x, out y);
            List<CVector3> cells = new List<CVector3>();
            foreach (CVector3 step in HexagonSet.singleton.CellOffsets)
            {
                CVector3 cell = new CVector3(x + sign * step.m_nX, y + sign * step.m_nY);
                if (!Hexagon.IsOnBoard(cell) || SceneManager.singleton.GetNode(cell) != null)
                {
                    return;
                }
                cells.Add(cell);
            }
            m_listHexagonPos.AddRange(cells);
            HexagonHoverManager.singleton.ShowHover(cells);
        }

        public void OnDragRelease()
        {
            m_listHexagonPos.Clear();
            HexagonHoverManager.singleton.Clear();
            foreach (HexagonItem item in HexagonSet.singleton.ListHexagon)
            {
                item.TransformCached.localScale = Vector3.one;
            }
        }
    }
}
