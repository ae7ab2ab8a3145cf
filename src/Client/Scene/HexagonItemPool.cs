/*
 * Keeps every tile object ever made in s_listAll and the hidden ones on s_stackFree. Create pops a
 * hidden object or makes a new one. It then resets the level, bomblet, scale, rotation and
 * highlight, so nothing from an earlier use shows. Delete hides an object and pushes it onto the
 * stack.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Client.Scene
{
    /// <summary>
    /// Tile objects are reused: a deleted tile is hidden and handed out again by the next
    /// create.
    /// </summary>
    public static class HexagonItemPool
    {
        private static readonly List<HexagonItem> s_listAll = new List<HexagonItem>();
        private static readonly Stack<HexagonItem> s_stackFree = new Stack<HexagonItem>();

        public static HexagonItem CreateHexagonItem(int level)
        {
            HexagonItem item = s_stackFree.Count > 0 ? s_stackFree.Pop() : null;
            if (item == null)
            {
                item = HexagonItem.Create();
                s_listAll.Add(item);
            }
            item.SetLevel(level);
            item.SetBomblet(EnumBombletType.eBombletType_Undefined);
            item.TransformCached.localScale = Vector3.one;
            item.TransformCached.localEulerAngles = Vector3.zero;
            item.GameObjectSelected.SetActive(false);
            item.GameObjectCached.SetActive(true);
            return item;
        }

        public static void DeleteHexagonItem(HexagonItem item)
        {
            // A hidden item is skipped, so deleting the same item twice does not push it twice.
            // ForceSetAllItemInactive therefore returns only the items still showing.
            if (item == null || !item.GameObjectCached.activeSelf)
            {
                return;
            }
            item.GameObjectCached.SetActive(false);
            s_stackFree.Push(item);
        }

        public static void ForceSetAllItemInactive()
        {
            foreach (HexagonItem item in s_listAll)
            {
                DeleteHexagonItem(item);
            }
        }
    }
}
