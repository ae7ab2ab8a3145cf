using Common;

namespace Client.Logic
{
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
