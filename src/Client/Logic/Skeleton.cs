using System.Collections;
using System.Collections.Generic;
using Client.Common;
using Common;
using UnityEngine;

namespace Client.Logic
{
    public class GameLogicManager : Singleton<GameLogicManager>
    {
        public EnumGameModeType GameMode { get; private set; }
        public void StartMode(EnumGameModeType mode) { throw new System.NotImplementedException(); }
        public void ReStart() { throw new System.NotImplementedException(); }
        public void Finish() { throw new System.NotImplementedException(); }
        public void Update() { }
        public void OnEachStepFinish() { throw new System.NotImplementedException(); }
        public float GetDurationTime() { throw new System.NotImplementedException(); }
    }

    public class HexagonSet : Singleton<HexagonSet>
    {
        public List<Client.Scene.HexagonItem> ListHexagon { get { throw new System.NotImplementedException(); } }
        public bool IsDirectReverse { get; set; }
        public void Spawn(bool b) { throw new System.NotImplementedException(); }
        public void Clear() { throw new System.NotImplementedException(); }
    }

    public class OperationManager : Singleton<OperationManager>
    {
        public List<CVector3> ListHexagonPos { get { throw new System.NotImplementedException(); } }
        public void OnDrag(Vector3 worldPos) { throw new System.NotImplementedException(); }
        public void OnDragRelease() { throw new System.NotImplementedException(); }
    }

    public class ScoreManager : Singleton<ScoreManager>
    {
        public void ClearScoreList() { throw new System.NotImplementedException(); }
    }

    public class MergeShowController : Singleton<MergeShowController>
    {
        public bool IsMergeShowing { get { throw new System.NotImplementedException(); } }
        public IEnumerator RewardGoldAniPlay() { throw new System.NotImplementedException(); }
        public IEnumerator RewardItemAniPlay(EnumItemType type) { throw new System.NotImplementedException(); }
        public IEnumerator RewardBombletAniPlay(int level) { throw new System.NotImplementedException(); }
    }

    public class EnergyManager : Singleton<EnergyManager>
    {
        public static EnergyManager Singleton { get { return singleton; } }
        public int CurrentEnergy { get { throw new System.NotImplementedException(); } }
        public int MaxEnergy { get { throw new System.NotImplementedException(); } }
        public string TimeLeft { get { throw new System.NotImplementedException(); } }
        public void Update() { throw new System.NotImplementedException(); }
        public void reduseEnergy(int count) { throw new System.NotImplementedException(); }
    }
}
