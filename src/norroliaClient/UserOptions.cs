using System;
using System.Globalization;
using UnityEngine;

namespace norroliaClient
{
    /// <summary>
    /// The player's options and first-use flags. IsFirstStartGame and the day of the first start
    /// are kept in PlayerPrefs; the rest lasts for the run.
    /// </summary>
    public class UserOptions
    {
        private const string FirstStartGameKey = "IsFirstStartGame";
        private const string FirstStartDayKey = "FirstStartDay";
        private const string DayFormat = "yyyy-MM-dd";

        private static UserOptions s_singleton;

        private int m_nStep;
        private bool m_bNewRecored;
        private bool m_bIsLastGameOver;

        public static UserOptions Singleton
        {
            get
            {
                if (s_singleton == null)
                {
                    s_singleton = new UserOptions();
                }
                return s_singleton;
            }
        }

        /// <summary>
        /// Groups placed in the current classic round.
        /// </summary>
        public int Step
        {
            get { return m_nStep; }
            set { m_nStep = value; }
        }

        /// <summary>
        /// True until the first classic round has been played through.
        /// </summary>
        public bool IsFirstStartGame
        {
            get { return PlayerPrefs.GetInt(FirstStartGameKey, 1) != 0; }
            set { PlayerPrefs.SetInt(FirstStartGameKey, value ? 1 : 0); }
        }

        /// <summary>
        /// True on the calendar day the game was first started.
        /// </summary>
        public bool IsFirstDay
        {
            get { return FirstStartDay() == Today(); }
        }

        /// <summary>
        /// Set when a round beats the best score; the game-over screen clears it.
        /// </summary>
        public bool NewRecored
        {
            get { return m_bNewRecored; }
            set { m_bNewRecored = value; }
        }

        public bool IsLastGameOver
        {
            get { return m_bIsLastGameOver; }
            set { m_bIsLastGameOver = value; }
        }

        public SystemLanguage Language
        {
            get { return Application.systemLanguage; }
        }

        private UserOptions()
        {
            FirstStartDay();
        }

        /// <summary>
        /// The day of the first start; stored as today when none is stored yet.
        /// </summary>
        private static string FirstStartDay()
        {
            string day = PlayerPrefs.GetString(FirstStartDayKey, "");
            if (day.Length == 0)
            {
                day = Today();
                PlayerPrefs.SetString(FirstStartDayKey, day);
            }
            return day;
        }

        private static string Today()
        {
            return DateTime.Now.ToString(DayFormat, CultureInfo.InvariantCulture);
        }
    }
}
