using System.Collections.Generic;
using Client.Scene;
using Client.UI;
using Common;
using UnityEngine;

namespace Client.Logic
{
    /// <summary>
    /// The group waiting under the controller's base: one to three tiles in a row on
    /// neighbouring cells, levels 1 to 6.
    /// </summary>
    public class HexagonSet : Singleton<HexagonSet>
    {
        private static readonly CVector3[] s_axes = { new CVector3(1, -1), new CVector3(1, 0), new CVector3(0, 1) };

        private readonly List<HexagonItem> m_listHexagon = new List<HexagonItem>();
        private readonly List<CVector3> m_listCellOffset = new List<CVector3>();

        public List<HexagonItem> ListHexagon { get { return m_listHexagon; } }

        /// <summary>
        /// Each tile's cell relative to the first tile's, in ListHexagon order.
        /// </summary>
        public List<CVector3> CellOffsets { get { return m_listCellOffset; } }

        private bool m_bDirectReverse = false;

        /// <summary>
        /// The tiles take the board in reverse order: the group has been flipped.
        /// </summary>
        public bool IsDirectReverse
        {
            get { return m_bDirectReverse; }
            set
            {
                m_bDirectReverse = value;
                NameTiles();
            }
        }

        /// <summary>
        /// Replaces the group; a new round also turns the group back the right way round.
        /// </summary>
        public void Spawn(bool bNewRound)
        {
            Clear();
            if (bNewRound)
            {
                IsDirectReverse = false;
                DlgController.singleton.m_nAngle = 0;
            }
            int count = Random.Range(1, 4);
            CVector3 axis = s_axes[Random.Range(0, s_axes.Length)];
            Vector3 centre = Hexagon.GetHex3DPos(new CVector3(axis.m_nX * (count - 1), axis.m_nY * (count - 1)), Space.Self) * 0.5f;
            for (int i = 0; i < count; i++)
            {
                CVector3 offset = new CVector3(axis.m_nX * i, axis.m_nY * i);
                HexagonItem item = HexagonItemPool.CreateHexagonItem(Random.Range(1, 7));
                item.TransformCached.SetParent(DlgController.singleton.BaseTrans);
                item.TransformCached.localPosition = Hexagon.GetHex3DPos(offset, Space.Self) - centre;
                m_listHexagon.Add(item);
                m_listCellOffset.Add(offset);
            }
            NameTiles();
        }

        /// <summary>
        /// Each tile is named after the cell it takes relative to the first tile's, as the group
        /// lies now, the way board tiles are named after their cells: "Hexagon_X_U".
        /// </summary>
        private void NameTiles()
        {
            int sign = m_bDirectReverse ? -1 : 1;
            for (int i = 0; i < m_listHexagon.Count; i++)
            {
                m_listHexagon[i].TransformCached.name = "Hexagon_" + sign * m_listCellOffset[i].m_nX + "_" + sign * m_listCellOffset[i].m_nU;
            }
        }

        /// <summary>
        /// Tiles still in the group go back to the pool; placed ones belong to the board.
        /// </summary>
        public void Clear()
        {
            foreach (HexagonItem item in m_listHexagon)
            {
                HexagonItemPool.DeleteHexagonItem(item);
            }
            m_listHexagon.Clear();
            m_listCellOffset.Clear();
        }
    }
}
