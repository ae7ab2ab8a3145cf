using System.Collections.Generic;
using Client.Common;
using Client.Logic;
using Common;
using norroliaClient;
using UnityEngine;

namespace Client.Scene
{
    /// <summary>
    /// The board: the tile on each cell, the merges that follow a placement, and the tile a tool
    /// works on.
    /// </summary>
    public class SceneManager : Singleton<SceneManager>
    {
        private static readonly CVector3[] s_neighbours =
        {
            new CVector3(1, -1), new CVector3(1, 0), new CVector3(0, 1),
            new CVector3(-1, 1), new CVector3(-1, 0), new CVector3(0, -1),
        };

        private readonly Dictionary<int, HexagonNode> m_dicNode = new Dictionary<int, HexagonNode>();
        private HexagonNode m_nodeToolUsed = null;
        private bool m_bMerged = false;

        public HexagonNode NodeToolUsed { get { return m_nodeToolUsed; } }
        public bool Merged { get { return m_bMerged; } }

        private static int Key(CVector3 pos)
        {
            return pos.m_nX * 100 + pos.m_nY;
        }

        public HexagonNode GetNode(CVector3 pos)
        {
            HexagonNode node = null;
            m_dicNode.TryGetValue(Key(pos), out node);
            return node;
        }

        /// <summary>
        /// Puts the nodes on their cells, then resolves merges from each of them that is still on
        /// the board.
        /// </summary>
        public void AddHexagon(List<HexagonNode> nodes)
        {
            m_bMerged = false;
            foreach (HexagonNode node in nodes)
            {
                Place(node);
            }
            foreach (HexagonNode node in nodes)
            {
                if (GetNode(node.Pos) == node)
                {
                    Merge(node);
                }
            }
        }

        private void Place(HexagonNode node)
        {
            m_dicNode[Key(node.Pos)] = node;
            Transform tf = node.hexagonItem.TransformCached;
            tf.SetParent(Hexagon.BoardRoot);
            tf.localPosition = Hexagon.GetHex3DPos(node.Pos, Space.Self);
            tf.localScale = Vector3.one;
            tf.localEulerAngles = Vector3.zero;
            tf.name = "Hexagon_" + node.Pos.m_nX + "_" + node.Pos.m_nU;
            node.hexagonItem.SetBomblet(node.BombletType);
        }

        /// <summary>
        /// Three or more connected tiles of the node's level become one tile of the next level on
        /// the node's cell; the new tile merges again while it forms such a group. Then bomblets on
        /// the merged tiles go off, which may clear the new tile as well.
        /// </summary>
        private void Merge(HexagonNode node)
        {
            List<HexagonNode> group = Connected(node);
            while (group.Count >= 3)
            {
                m_bMerged = true;
                foreach (HexagonNode other in group)
                {
                    if (other != node)
                    {
                        m_dicNode.Remove(Key(other.Pos));
                        HexagonItemPool.DeleteHexagonItem(other.hexagonItem);
                    }
                }
                ScoreManager.singleton.AddScore(node.Level, group.Count, Hexagon.GetHex3DPos(node.Pos, Space.World));
                node.Level++;
                node.hexagonItem.SetLevel(node.Level);
                MergeShowController.singleton.StartShow();
                foreach (HexagonNode bomb in group.FindAll(n => n.BombletType != EnumBombletType.eBombletType_Undefined))
                {
                    Explode(bomb);
                }
                if (GetNode(node.Pos) != node)
                {
                    break;
                }
                group = Connected(node);
            }
        }

        /// <summary>
        /// Clears, and scores, every tile on the bomblet's lines through its cell: Angle0 is the
        /// row (same u), Angle60 the diagonal of same y (rising to the right), Angle120 that of
        /// same x (rising to the left). A small bomblet takes its direction's line, a middle one
        /// the other two, a big one all three, as DlgStart's preview marks them.
        /// </summary>
        private void Explode(HexagonNode bomb)
        {
            int[] bombLines = { bomb.Pos.m_nU, bomb.Pos.m_nY, bomb.Pos.m_nX };
            int dir = (int)bomb.BombletDir - (int)EnumBombletDir.eBombletDir_Angle0;
            foreach (HexagonNode other in GetAllHexagonNodes())
            {
                int[] lines = { other.Pos.m_nU, other.Pos.m_nY, other.Pos.m_nX };
                bool bHit = false;
                for (int i = 0; i < lines.Length; i++)
                {
                    bool bMarked = bomb.BombletType == EnumBombletType.eBombletTyp_Big || (bomb.BombletType == EnumBombletType.eBombletType_Small) == (i == dir);
                    bHit |= bMarked && lines[i] == bombLines[i];
                }
                if (bHit)
                {
                    m_dicNode.Remove(Key(other.Pos));
                    HexagonItemPool.DeleteHexagonItem(other.hexagonItem);
                    ScoreManager.singleton.AddScore(other.Level, 1, Hexagon.GetHex3DPos(other.Pos, Space.World));
                }
            }
        }

        /// <summary>
        /// The tiles of the node's level reached from it through shared edges, the node first.
        /// </summary>
        private List<HexagonNode> Connected(HexagonNode start)
        {
            List<HexagonNode> group = new List<HexagonNode> { start };
            for (int i = 0; i < group.Count; i++)
            {
                foreach (CVector3 dir in s_neighbours)
                {
                    HexagonNode next = GetNode(new CVector3(group[i].Pos.m_nX + dir.m_nX, group[i].Pos.m_nY + dir.m_nY));
                    if (next != null && next.Level == start.Level && !group.Contains(next))
                    {
                        group.Add(next);
                    }
                }
            }
            return group;
        }

        public void Remove(List<HexagonNode> nodes)
        {
            foreach (HexagonNode node in nodes)
            {
                if (GetNode(node.Pos) == node)
                {
                    m_dicNode.Remove(Key(node.Pos));
                }
            }
        }

        public void Clear()
        {
            foreach (HexagonNode node in m_dicNode.Values)
            {
                HexagonItemPool.DeleteHexagonItem(node.hexagonItem);
            }
            m_dicNode.Clear();
            m_nodeToolUsed = null;
        }

        public bool IsEmpty()
        {
            return m_dicNode.Count == 0;
        }

        public List<HexagonNode> GetAllHexagonNodes()
        {
            return new List<HexagonNode>(m_dicNode.Values);
        }

        /// <summary>
        /// The empty cells of the board.
        /// </summary>
        public List<CVector3> GetAllSpaceArea()
        {
            List<CVector3> cells = new List<CVector3>();
            for (int x = -Hexagon.BOARD_RANGE; x <= Hexagon.BOARD_RANGE; x++)
            {
                for (int y = -Hexagon.BOARD_RANGE; y <= Hexagon.BOARD_RANGE; y++)
                {
                    CVector3 pos = new CVector3(x, y);
                    if (Hexagon.IsOnBoard(pos) && GetNode(pos) == null)
                    {
                        cells.Add(pos);
                    }
                }
            }
            return cells;
        }

        /// <summary>
        /// Whether the waiting group fits on empty cells somewhere; result holds the orders in
        /// which it fits.
        /// </summary>
        public bool CheckEmptySpace(out List<EnumHexagonDirection> result)
        {
            result = new List<EnumHexagonDirection>();
            List<CVector3> offsets = HexagonSet.singleton.CellOffsets;
            if (Fits(offsets, 1))
            {
                result.Add(EnumHexagonDirection.Forward);
            }
            if (Fits(offsets, -1))
            {
                result.Add(EnumHexagonDirection.Reverse);
            }
            return result.Count > 0;
        }

        private bool Fits(List<CVector3> offsets, int sign)
        {
            foreach (CVector3 anchor in GetAllSpaceArea())
            {
                bool bFits = true;
                foreach (CVector3 offset in offsets)
                {
                    CVector3 pos = new CVector3(anchor.m_nX + sign * offset.m_nX, anchor.m_nY + sign * offset.m_nY);
                    if (!Hexagon.IsOnBoard(pos) || GetNode(pos) != null)
                    {
                        bFits = false;
                        break;
                    }
                }
                if (bFits)
                {
                    return true;
                }
            }
            return false;
        }

        public void Update()
        {
            MergeShowController.singleton.Update();
        }

        /// <summary>
        /// Builds the board, and the score, from the saved board of the mode.
        /// </summary>
        public void SetData(EnumGameModeType mode)
        {
            Clear();
            List<GameSaveMgr.NodeInfo> list = mode == EnumGameModeType.StepLimited ? GameSaveMgr.Singleton.ListStepLimitData : GameSaveMgr.Singleton.ListData;
            foreach (GameSaveMgr.NodeInfo info in list)
            {
                HexagonItem item = HexagonItemPool.CreateHexagonItem(info.level_);
                Place(new HexagonNode(info.level_, new CVector3(info.x_, -info.x_ - info.u_), item, info.bombType_, info.bombDir_));
            }
            Client.GameMain.PlayerRole.singleton.Score = (uint)GameSaveMgr.Singleton.Score;
        }

        public void SetToolHexagonNode(CVector3 pos)
        {
            m_nodeToolUsed = GetNode(pos);
        }

        public void ResetToolUseNode()
        {
            m_nodeToolUsed = null;
        }

        /// <summary>
        /// The begin tile moves to the cell; a tile that stood there takes the begin tile's cell.
        /// Merges follow as after a placement.
        /// </summary>
        public void OnSwitch(HexagonNode begin, CVector3 target)
        {
            HexagonNode other = GetNode(target);
            if (other == begin)
            {
                Place(begin);
                return;
            }
            CVector3 beginPos = begin.Pos;
            Remove(new List<HexagonNode> { begin });
            List<HexagonNode> moved = new List<HexagonNode> { begin };
            begin.Pos = new CVector3(target.m_nX, target.m_nY);
            if (other != null)
            {
                other.Pos = beginPos;
                moved.Add(other);
            }
            ScoreManager.singleton.ClearScoreList();
            AddHexagon(moved);
        }
    }
}
