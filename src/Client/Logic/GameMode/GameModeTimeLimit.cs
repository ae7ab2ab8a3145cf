/*
 * Timed game mode reached through a lazily created shared instance. Init records the start time
 * and sets the base class's m_bStart flag. Each Update compares the elapsed time with the fixed
 * 6-second budget. Once the budget is exceeded, it finishes the mode and switches the client to
 * the FreeTimeStepLimit state.
 */
using UnityEngine;
using Client.Common;

namespace Client.Logic.GameMode
{
    class GameModeTimeLimit : GameModeBase
    {
        private const float m_fTimeTotal = 6f;
        private float m_fStartTime = 0f;

        private static GameModeTimeLimit s_instance = null;

        public static GameModeTimeLimit Singleton
        {
            get
            {
                if (null == s_instance)
                {
                    s_instance = new GameModeTimeLimit();
                }
                return s_instance;
            }
        }

        public float TotalTime
        {
            get
            {
                return m_fTimeTotal;
            }
        }

        public float StartTime
        {
            get { return m_fStartTime; }
        }

        public override void Init()
        {
            base.Init();

            m_bStart = true;
            m_fStartTime = Time.time;
        }

        public override void Update()
        {
            base.Update();

            if (m_bStart)
            {
                // Uses Time.time, which follows Unity's time scale. For example, a start at 10.0 s
                // ends on the first Update after 16.0 s.
                if (Time.time - m_fStartTime > m_fTimeTotal)
                {
                    Finish();
                    global::Common.Singleton<ClientMain>.singleton.ChangeGameState(EnumGameState.eGameState_FreeTimeStepLimit);
                }
            }
        }
    }
}
