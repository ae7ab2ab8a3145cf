using Common;
using UnityEngine;

namespace Client.Logic
{
    /// <summary>
    /// The energy a lost level costs. It comes back one at a time, one per EnergyRecoverSeconds of
    /// the config, up to MaxEnergy. Kept in PlayerPrefs: "Energy" (a new player starts full) and
    /// "EnergyTime", the time of the last regeneration as a string of UTC DateTime ticks, so energy
    /// also comes back while the game is closed.
    /// </summary>
    public class EnergyManager : Singleton<EnergyManager>
    {
        private const string EnergyKey = "Energy";
        private const string TimeKey = "EnergyTime";

        public static EnergyManager Singleton { get { return singleton; } }

        public int CurrentEnergy
        {
            get { return PlayerPrefs.GetInt(EnergyKey, MaxEnergy); }
        }

        public int MaxEnergy
        {
            get { return ConfigInt("MaxEnergy"); }
        }

        /// <summary>
        /// Time until the next energy as "mm:ss"; empty while energy is full.
        /// </summary>
        public string TimeLeft
        {
            get
            {
                if (CurrentEnergy >= MaxEnergy)
                {
                    return "";
                }
                long left = LastTime() + ConfigInt("EnergyRecoverSeconds") - Now();
                left = left < 0 ? 0 : left;
                return string.Format("{0:00}:{1:00}", left / 60, left % 60);
            }
        }

        /// <summary>
        /// Adds one energy for each whole interval since the last regeneration; the time left
        /// over counts toward the next one.
        /// </summary>
        public void Update()
        {
            int energy = CurrentEnergy;
            if (energy >= MaxEnergy)
            {
                return;
            }
            long interval = System.Math.Max(1, ConfigInt("EnergyRecoverSeconds"));
            long last = LastTime();
            long count = (Now() - last) / interval;
            if (count <= 0)
            {
                return;
            }
            energy = (int)System.Math.Min(MaxEnergy, energy + count);
            PlayerPrefs.SetInt(EnergyKey, energy);
            SetLastTime(energy >= MaxEnergy ? Now() : last + count * interval);
        }

        /// <summary>
        /// Takes energy, not below 0. Taking from full energy starts the regeneration timer.
        /// </summary>
        public void reduseEnergy(int count)
        {
            int energy = CurrentEnergy;
            if (energy >= MaxEnergy)
            {
                SetLastTime(Now());
            }
            PlayerPrefs.SetInt(EnergyKey, Mathf.Max(0, energy - count));
        }

        /// <summary>
        /// A missing or unreadable time counts as now: the timer starts afresh.
        /// </summary>
        private long LastTime()
        {
            long ticks;
            long last = long.TryParse(PlayerPrefs.GetString(TimeKey, ""), out ticks) ? ticks / System.TimeSpan.TicksPerSecond : long.MaxValue;
            if (last > Now())
            {
                last = Now();
                SetLastTime(last);
            }
            return last;
        }

        private static void SetLastTime(long seconds)
        {
            PlayerPrefs.SetString(TimeKey, (seconds * System.TimeSpan.TicksPerSecond).ToString());
        }

        /// <summary>
        /// Whole seconds of the UTC clock.
        /// </summary>
        private static long Now()
        {
            return System.DateTime.UtcNow.Ticks / System.TimeSpan.TicksPerSecond;
        }

        private static int ConfigInt(string id)
        {
            int value = 0;
            Game.DataConfig row = Game.DataConfigManager.Instance.GetDataById(id);
            if (row == null || !int.TryParse(row.Value, out value))
            {
                Debug.LogError("EnergyManager: config " + id + " is missing or not an integer");
            }
            return value;
        }
    }
}
