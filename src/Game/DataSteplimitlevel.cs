namespace Game
{
    /// <summary>
    /// One row of Data/steplimitlevel: a step-limited level, its target, reward tiers and gift
    /// weights.
    /// </summary>
    public class DataSteplimitlevel
    {
        /// <summary>Level number, from 1.</summary>
        public int Level;
        /// <summary>Score that wins the level.</summary>
        public int Target;
        /// <summary>Score tiers below Target that open a gift; 0 turns a tier off.</summary>
        public int Reward1;
        public int Reward2;
        public int Reward3;
        /// <summary>Gold paid on each win.</summary>
        public int RewardGold;
        /// <summary>Weights of the gift kinds drawn when a tier is reached.</summary>
        public int Gold;
        public int ClearOne;
        public int ChangeColor;
        public int SwitchPos;
        public int BombOne;
        public int BombTwo;
        public int BombThree;
        /// <summary>Gold gift range, "min;max", both inclusive.</summary>
        public string GoldRange;
        /// <summary>Items given for finishing the level, "{type;num}{type;num}"; may be empty.</summary>
        public string RewardItems;
        /// <summary>Steps the level allows.</summary>
        public int Step;
    }
}
