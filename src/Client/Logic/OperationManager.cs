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
        /// worldPos is where the group's base is; a flipped group has its tiles on the other
        /// side of it.
        /// </summary>
        public void OnDrag(Vector3 worldPos)
        {
            m_listHexagonPos.Clear();
            float sign = HexagonSet.singleton.IsDirectReverse ? -1f : 1f;
            List<CVector3> cells = new List<CVector3>();
            foreach (HexagonItem item in HexagonSet.singleton.ListHexagon)
            {
                Vector3 offset = item.TransformCached.localPosition;
                int x, y;
                if (!Hexagon.GetHexIndexByPos(new Vector2(worldPos.x + sign * offset.x, worldPos.y + sign * offset.y), out x, out y)
                    || SceneManager.singleton.GetNode(new CVector3(x, y)) != null)
                {
                    HexagonHoverManager.singleton.Clear();
                    return;
                }
                cells.Add(new CVector3(x, y));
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
