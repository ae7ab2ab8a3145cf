/*
 * Turns merges and bomblet clears into points. Each amount is kept in a list, added to the
 * player's score and shown at the given world position. The step-limited game's score label is
 * refreshed when that dialog shows. A switch clears the list first, so the list holds only that
 * move's points. A total above the stored best replaces it and flags a new record.
 */
using System.Collections.Generic;
using Client.GameMain;
using Client.UI;
using Common;
using norroliaClient;
using UnityEngine;

namespace Client.Logic
{
    /// <summary>
    /// Scores merges: SCORE_UNIT for each merged tile times its level. The scores of the last
    /// placement are kept in a list.
    /// </summary>
    public class ScoreManager : Singleton<ScoreManager>
    {
        private const int SCORE_UNIT = 10;

        private readonly List<uint> m_listScore = new List<uint>();

        public void ClearScoreList()
        {
            m_listScore.Clear();
        }

        public void AddScore(int nLevel, int nCount, Vector3 worldPos)
        {
            // Example: three level-2 tiles merge, giving 10 * 2 * 3 = 60 points. A tile cleared by
            // a bomblet is passed with a count of 1.
            uint score = (uint)(SCORE_UNIT * nLevel * nCount);
            m_listScore.Add(score);
            PlayerRole.singleton.Score += score;
            DlgController.singleton.ShowAddScore(score, worldPos);
            if (DlgStepLimitGame.singleton.IsVisible())
            {
                DlgStepLimitGame.singleton.RefreshScore();
            }
            if (PlayerRole.singleton.Score > PlayerPrefs.GetInt("BestScore", 0))
            {
                PlayerPrefs.SetInt("BestScore", (int)PlayerRole.singleton.Score);
                UserOptions.Singleton.NewRecored = true;
            }
        }
    }
}
