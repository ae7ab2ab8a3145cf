/*
 * Ends a round: hides the top bar, shows the result dialog for the current mode, pays out gold or
 * takes energy, reports the round's score and step count to the analytics plugin, then resets the
 * player and scene and sets the step counter to zero. OnEnter depends on reading Score and Step
 * before PlayerRole.Reset and the final Step = 0 wipe them. OnLeave closes and then resets dialogs
 * selected by the 8u argument.
 */
using Client.Common;
using Client.Data;
using Client.Logic;
using Client.Scene;
using Client.UI;
using Client.UI.UICommon;
using Common;
using norroliaClient.Platform;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityPlugin;
using Client.Logic.GameMode;

namespace Client.GameMain
{
    class GameStateGameOver : GameStateBase
    {
        public override void OnEnter()
        {
            base.OnEnter();
            DlgBase<DlgTop, DlgTopBehaviour>.singleton.SetVisible(false);
            // Time-limited and tutorial rounds share the score screen with its background; every
            // other mode takes the else branch and picks a win or loss dialog from
            // GameModeStepLimit.CurrentWin.
            if (GameLogicManager.singleton.GameMode == EnumGameModeType.TimeLimited || GameLogicManager.singleton.GameMode == EnumGameModeType.Tutorial)
            {
                // Gold reward is five per started hundred points, rounded up by the +99 before
                // integer division: Score 250 gives 349 / 100 = 3, so 15 gold; Score 0 gives 0.
                PlayerRole.singleton.Gold += (PlayerRole.singleton.Score + 99) / 100 * 5;
                DlgBase<DlgGameOver, DlgGameOverBehaviour>.singleton.SetVisible(true);
                DlgBase<DlgBackGround, DlgBackGroundBehaviour>.singleton.SetVisible(true);
            }
            else
            {
                if (GameModeStepLimit.Singleton.CurrentWin)
                {
                    DlgBase<DlgStepLimitVictory, DlgStepLimitVictoryBehaviour>.singleton.SetVisible(true);
                }
                else
                {
                    DlgBase<DlgStepLimitLost, DlgStepLimitLostBehaviour>.singleton.SetVisible(true);
                    // Only a loss in the else branch calls reduseEnergy, taking one energy; wins
                    // and the time-limited and tutorial modes leave energy alone.
                    EnergyManager.singleton.reduseEnergy(1);
                }
            }

            System.Collections.Generic.Dictionary<string, string> UmengParam = new System.Collections.Generic.Dictionary<string, string>();

            UmengParam.Add("Score", PlayerRole.singleton.Score.ToString());
            UmengParam.Add("Step", norroliaClient.UserOptions.Singleton.Step.ToString());
            Singleton<PluginToolWrapper>.singleton.UmengEvent("FinishGame", UmengParam);
            Singleton<PluginToolWrapper>.singleton.EventStream_Level_played(0, System.Convert.ToInt32(norroliaClient.UserOptions.Singleton.Step), System.Convert.ToInt32(PlayerRole.singleton.Score), 0, "finish_game");
            // First-game players get two extra events and the FirstRoundTime timer is ended, on
            // top of the FinishGame event sent for every round.
            if (norroliaClient.UserOptions.Singleton.IsFirstStartGame)
            {
                System.Collections.Generic.Dictionary<string, string> UmengParam2 = new System.Collections.Generic.Dictionary<string, string>();

                UmengParam2.Add("Score", PlayerRole.singleton.Score.ToString());
                UmengParam2.Add("Step", norroliaClient.UserOptions.Singleton.Step.ToString());
                Singleton<PluginToolWrapper>.singleton.UmengEvent("GetScoreInNew", UmengParam2);
                
                Singleton<PluginToolWrapper>.singleton.UmengEvent("FirstRoundFinish");
                Singleton<PluginToolWrapper>.singleton.UmengEventEnd("FirstRoundTime");
                
            }

            // Runs after every read of Score above; resetting earlier would report and reward a
            // cleared score.
            PlayerRole.singleton.Reset();
            SceneManager.singleton.Clear();
            // Only time-limited mode saves here, after the scene has been cleared.
            if (GameLogicManager.singleton.GameMode == EnumGameModeType.TimeLimited)
            {
                norroliaClient.GameSaveMgr.Singleton.SaveData(true, false);
            }

            Singleton<PluginToolWrapper>.singleton.UmengEventEnd("RoundTime");
            Singleton<PluginToolWrapper>.singleton.EventStream_Level_played(2, "roundtime");
            if (norroliaClient.UserOptions.Singleton.IsFirstDay)
            {
                Singleton<PluginToolWrapper>.singleton.UmengEventEnd("NewUserRoundTime");
                Singleton<PluginToolWrapper>.singleton.EventStream_Level_played(2, "newuserroundtime");
            }
            // Cleared last because Step is sent in the events above.
            norroliaClient.UserOptions.Singleton.Step = 0;
        }

        public override void OnLeave()
        {            
            base.OnLeave();
            UIManager.singleton.CloseAllDlg(8u);
            UIManager.singleton.ResetAllDlg(8u);
        }
    }
}
