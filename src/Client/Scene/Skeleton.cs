using System.Collections.Generic;
using Client.Common;
using Common;
using UnityEngine;

namespace Client.Scene
{
    public class HexagonItem
    {
        public GameObject GameObjectCached { get { throw new System.NotImplementedException(); } }
        public Transform TransformCached { get { throw new System.NotImplementedException(); } }
        public GameObject GameObjectSelected { get { throw new System.NotImplementedException(); } }
        public int Level { get { throw new System.NotImplementedException(); } }
        public void OnDrag() { throw new System.NotImplementedException(); }
    }

    public static class HexagonItemPool
    {
        public static void ForceSetAllItemInactive() { throw new System.NotImplementedException(); }
        public static HexagonItem CreateHexagonItem(int level) { throw new System.NotImplementedException(); }
        public static void DeleteHexagonItem(HexagonItem item) { throw new System.NotImplementedException(); }
    }

    public class SceneManager : Singleton<SceneManager>
    {
        public HexagonNode NodeToolUsed { get { throw new System.NotImplementedException(); } }
        public bool Merged { get { throw new System.NotImplementedException(); } }
        public void Clear() { throw new System.NotImplementedException(); }
        public void SetData(EnumGameModeType mode) { throw new System.NotImplementedException(); }
        public void Update() { throw new System.NotImplementedException(); }
        public void OnSwitch(HexagonNode begin, CVector3 target) { throw new System.NotImplementedException(); }
        public void ResetToolUseNode() { throw new System.NotImplementedException(); }
        public void Remove(List<HexagonNode> nodes) { throw new System.NotImplementedException(); }
        public void AddHexagon(List<HexagonNode> nodes) { throw new System.NotImplementedException(); }
        public List<CVector3> GetAllSpaceArea() { throw new System.NotImplementedException(); }
        public bool IsEmpty() { throw new System.NotImplementedException(); }
        public bool CheckEmptySpace(out List<EnumHexagonDirection> result) { throw new System.NotImplementedException(); }
        public List<HexagonNode> GetAllHexagonNodes() { throw new System.NotImplementedException(); }
        public void SetToolHexagonNode(CVector3 pos) { throw new System.NotImplementedException(); }
    }

    public class HexagonHoverManager : Singleton<HexagonHoverManager>
    {
        public void Clear() { throw new System.NotImplementedException(); }
        public void ShowTheFirstHover(HexagonNode node) { throw new System.NotImplementedException(); }
    }

    public class EffectPoolManager : Singleton<EffectPoolManager>
    {
        public void PlayEffect(string name, Vector3 pos, Vector3 rotation) { throw new System.NotImplementedException(); }
        public void PlayTweenEffect(string name, Vector3 from, Vector3 to, float duration, Vector3 scaleFrom, Vector3 scaleTo) { throw new System.NotImplementedException(); }
    }
}
