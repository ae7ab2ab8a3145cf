using System.Collections.Generic;
using Client.Common;
using Client.GameMain;
using Client.Logic.GameMode;
using Client.Scene;
using Client.UI;
using Common;
using UnityEngine;

namespace Client.Logic
{
    /// <summary>
    /// Owns the mode being played: starts it, hands it each placement and ends the round when the
    /// waiting group fits nowhere.
    /// </summary>
    public class GameLogicManager : Singleton<GameLogicManager>
    {
        private GameModeBase m_mode = null;
        private float m_fStartTime = 0f;

        public EnumGameModeType GameMode { get; private set; }

        public void StartMode(EnumGameModeType mode)
        {
            GameMode = mode;
            switch (mode)
            {
                case EnumGameModeType.Classic:
                    m_mode = GameModeClassic.Singleton;
                    break;
                case EnumGameModeType.Tutorial:
                    m_mode = GameModeTutorial.Singleton;
                    break;
                case EnumGameModeType.StepLimited:
                    m_mode = GameModeStepLimit.Singleton;
                    break;
                case EnumGameModeType.Battle:
                    m_mode = GameModeBattle.Singleton;
                    break;
            }
            m_fStartTime = Time.time;
            m_mode.Init();
            EnumGameState state = mode == EnumGameModeType.Tutorial ? EnumGameState.GameTutorial : EnumGameState.Game;
            // A round started again from within the round leaves it first, through the menu, so
            // that it is entered anew.
            if (GameStateManager.singleton.EGameState == state)
            {
                ClientMain.singleton.ChangeGameState(EnumGameState.MainMenu);
            }
            ClientMain.singleton.ChangeGameState(state);
        }

        public void ReStart()
        {
            m_mode.ReStart();
        }

        public void Finish()
        {
            m_mode.Finish();
        }

        public void Update()
        {
            if (m_mode != null)
            {
                m_mode.Update();
            }
            // The level mode decides its own end; the other rounds end once the waiting group
            // fits nowhere, whatever spawned it: a placement (counted by then), the garbage can
            // or the entry into a saved round.
            EnumGameState state = GameStateManager.singleton.EGameState;
            List<EnumHexagonDirection> result;
            if ((state == EnumGameState.Game || state == EnumGameState.GameTutorial) && GameMode != EnumGameModeType.StepLimited && !SceneManager.singleton.CheckEmptySpace(out result))
            {
                Finish();
                ClientMain.singleton.ChangeGameState(EnumGameState.GameOver);
            }
        }

        public void OnEachStepFinish()
        {
            m_mode.OnEachStepFinish();
            if (DlgStepLimitGame.singleton.IsVisible())
            {
                DlgStepLimitGame.singleton.RefreshStep();
            }
        }

        /// <summary>
        /// Seconds since the mode started.
        /// </summary>
        public int GetDurationTime()
        {
            return (int)(Time.time - m_fStartTime);
        }
    }
}
