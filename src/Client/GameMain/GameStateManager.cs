/*
 * Runs the game's state machine: a singleton maps each EnumGameState to one prebuilt state object
 * and switches between them. A switch calls OnLeave on the old state and OnEnter on the new one,
 * and Update is forwarded to whichever state is current. GameStateBase supplies empty hooks that
 * the concrete states override.
 */
using Client.Common;
using Client.Data;
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityPlugin;
using Utility.Export;

namespace Client.GameMain
{
    class GameStateManager : global::Common.Singleton<GameStateManager>
    {
        public EnumGameState EGameState { get { return m_eGameState; } }
        private EnumGameState m_eGameState = EnumGameState.None;
        private EnumGameState m_eGameStateOld = EnumGameState.None;
        /// <summary>
        /// Starts as a bare GameStateBase, so the first ChangeGameState calls an empty OnLeave.
        /// </summary>
        private GameStateBase m_gameStateCurrent = new GameStateBase();
        /// <summary>
        /// Filled once in the constructor; the same state objects are reused on every later switch,
        /// so any fields they keep persist between visits.
        /// </summary>
        private Dictionary<EnumGameState, GameStateBase> m_dicAllState = new Dictionary<EnumGameState, GameStateBase>();
        Utility.Export.IXLog m_log = XLog.GetLog<GameStateManager>();

        public GameStateManager()
        {
            m_dicAllState[EnumGameState.Login] = new GameStateLogin();
            m_dicAllState[EnumGameState.Game] = new GameStateMain();
            m_dicAllState[EnumGameState.GameOver] = new GameStateGameOver();
            m_dicAllState[EnumGameState.GameTutorial] = new GameStateGameTutorial();
        }

        public void ChangeGameState(EnumGameState eGameState)
        {
            // A change to the state that is already current is refused with an error log, so
            // OnLeave and OnEnter never run for it.
            if (eGameState == m_eGameState)
            {
                m_log.Error(string.Format("eGameState == m_eGameState:{0}",  eGameState.ToString()));
                return;
            }
            GameStateBase newGameState = null;
            // A state with no entry, such as None, is ignored without a log, and the current state
            // stays.
            if (m_dicAllState.TryGetValue(eGameState, out newGameState))
            {
                // An exception in OnLeave is logged as fatal and swallowed, so the switch still
                // goes ahead.
                try
                {
                    m_gameStateCurrent.OnLeave();
                }
                catch (System.Exception exce)
                {
                    m_log.Fatal(exce.ToString());
                }
                // The new state is recorded before OnEnter runs, so EGameState already reports it
                // during OnEnter, and still does if OnEnter throws.
                m_eGameStateOld = m_eGameState;
                m_eGameState = eGameState;
                m_gameStateCurrent = newGameState;

                try
                {
                    m_gameStateCurrent.OnEnter();
                }
                catch (System.Exception exce)
                {
                    m_log.Fatal(exce.ToString());
                }

            }
        }

        public void Update()
        {
            if (m_gameStateCurrent != null)
            {
                m_gameStateCurrent.Update();
            }
        }

        //状态改变了，并且加载完成
        public void OnChangeStateLoadFinish()
        {
        }
    }

    class GameStateBase
    {
        static bool m_bHasShowCrossAd = false;

        public virtual void Update()
        {
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnLeave()
        {
        }

        public virtual void OnLaterLeave()
        {
        }
    }
}
