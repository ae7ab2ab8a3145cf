// Stand-in for the native SDK plugins (Game Center leaderboard): each call is logged; nothing is sent, shown or granted.
using UnityEngine;

namespace norroliaClient.Platform
{
    /// <summary>
    /// The platform leaderboard. Each call is written to the log.
    /// </summary>
    public class GameCenterManager
    {
        private static GameCenterManager s_instance;

        public static GameCenterManager GetInstance()
        {
            if (s_instance == null)
            {
                s_instance = new GameCenterManager();
            }
            return s_instance;
        }

        public void ShowLeaderboard()
        {
            Debug.Log("GameCenterManager.ShowLeaderboard()");
        }
    }
}
