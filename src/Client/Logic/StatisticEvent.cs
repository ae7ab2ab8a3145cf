using System.Collections.Generic;
using norroliaClient.Platform;

namespace Client.Logic
{
    /// <summary>
    /// Game analytics: each call becomes one Umeng event with its details as parameters.
    /// </summary>
    public class StatisticEvent : global::Common.Singleton<StatisticEvent>
    {
        /// <summary>
        /// Share clicks in this run.
        /// </summary>
        public int m_nClickShareCount = 0;

        /// <summary>
        /// Sends the named event with the given parameters (may be null) and "Value".
        /// </summary>
        public void Event(string name, Dictionary<string, string> param, int value)
        {
            Dictionary<string, string> umengParam = new Dictionary<string, string>();
            if (param != null)
            {
                foreach (KeyValuePair<string, string> pair in param)
                {
                    umengParam[pair.Key] = pair.Value;
                }
            }
            umengParam["Value"] = value.ToString();
            PluginToolWrapper.singleton.UmengEvent(name, umengParam);
        }

        /// <summary>
        /// An item or paid action was used: its name, how many, and the gold it cost.
        /// </summary>
        public void UseItem(string name, int count, uint gold)
        {
            Dictionary<string, string> umengParam = new Dictionary<string, string>();
            umengParam["Item"] = name;
            umengParam["Count"] = count.ToString();
            umengParam["Gold"] = gold.ToString();
            PluginToolWrapper.singleton.UmengEvent("UseItem", umengParam);
        }

        public void StartLevel(string level)
        {
            SendLevel("StartLevel", level);
        }

        public void FinishLevel(string level)
        {
            SendLevel("FinishLevel", level);
        }

        public void FailLevel(string level)
        {
            SendLevel("FailLevel", level);
        }

        private void SendLevel(string name, string level)
        {
            Dictionary<string, string> umengParam = new Dictionary<string, string>();
            umengParam["Level"] = level;
            PluginToolWrapper.singleton.UmengEvent(name, umengParam);
        }
    }
}
