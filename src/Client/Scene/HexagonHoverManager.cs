/*
 * Marks board cells with reusable "Hover" objects parented to the board root. ShowHover hides
 * every mark, then places one per cell. ShowTheFirstHover adds a mark without clearing, so earlier
 * marks stay. m_nUsed counts the marks in use, and the list only grows.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Client.Scene
{
    /// <summary>
    /// Marks cells on the board: those the dragged group would take, and the first tile of a
    /// switch.
    /// </summary>
    public class HexagonHoverManager : Singleton<HexagonHoverManager>
    {
        private readonly List<GameObject> m_listHover = new List<GameObject>();
        private int m_nUsed = 0;

        public void ShowHover(List<CVector3> cells)
        {
            Clear();
            foreach (CVector3 cell in cells)
            {
                Mark(cell);
            }
        }

        public void ShowTheFirstHover(HexagonNode node)
        {
            Mark(node.Pos);
        }

        public void Clear()
        {
            foreach (GameObject go in m_listHover)
            {
                go.SetActive(false);
            }
            m_nUsed = 0;
        }

        private void Mark(CVector3 cell)
        {
            // Every existing mark is in use, so a new one is made. The list ends up as long as the
            // most cells ever marked at once.
            if (m_nUsed == m_listHover.Count)
            {
                m_listHover.Add(new GameObject("Hover"));
            }
            GameObject go = m_listHover[m_nUsed++];
            go.transform.SetParent(Hexagon.BoardRoot);
            go.transform.localPosition = Hexagon.GetHex3DPos(cell, Space.Self);
            go.SetActive(true);
        }
    }
}
