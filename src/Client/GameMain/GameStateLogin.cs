/*
 * Sets up the front end when login starts. In step-limited mode it shows the start and
 * level-select dialogs instead of the login dialog; otherwise it shows login and loads those two
 * hidden. It then loads and hides each in-game and result dialog, starts the menu music and begins
 * the SDK login. OnLeave closes dialogs selected by the 1u argument.
 */
using Client.Common;
using Client.Data;
using Client.UI;
using Client.UI.UICommon;
using Common;
using norroliaClient;
using norroliaClient.Platform;
using UnityEngine;
using UnityPlugin;

namespace Client.GameMain
{
    class GameStateLogin : GameStateBase
    {
        public override void OnEnter()
        {
            base.OnEnter();
            // The two branches mirror each other: the dialogs shown in one are loaded and hidden
            // in the other.
            if (Client.Logic.GameLogicManager.singleton.GameMode == EnumGameModeType.StepLimited)
            {
                DlgBase<DlgStart, DlgStartBehaviour>.singleton.SetVisible(true);
                DlgBase<DlgStepLimitLevel, DlgStepLimitLevelBehaviour>.singleton.SetVisible(true);
                DlgBase<DlgLogin, DlgLoginBehaviour>.singleton.SetVisible(false);
            }
            else
            {
                DlgBase<DlgLogin, DlgLoginBehaviour>.singleton.SetVisible(true);
                DlgBase<DlgStart, DlgStartBehaviour>.singleton.Load();
                DlgBase<DlgStart, DlgStartBehaviour>.singleton.SetVisible(false);
                DlgBase<DlgStepLimitLevel, DlgStepLimitLevelBehaviour>.singleton.Load();
                DlgBase<DlgStepLimitLevel, DlgStepLimitLevelBehaviour>.singleton.SetVisible(false);
            }
            // Each dialog is loaded and then hidden, in that order, so it has been loaded before
            // GameStateMain and GameStateGameOver only toggle its visibility.
            DlgBase<DlgController, DlgControllerBehaviour>.singleton.Load();
            DlgBase<DlgController, DlgControllerBehaviour>.singleton.SetVisible(false);
            DlgBase<DlgGameOver, DlgGameOverBehaviour>.singleton.Load();
            DlgBase<DlgGameOver, DlgGameOverBehaviour>.singleton.SetVisible(false);
            DlgBase<DlgStepLimitLost, DlgStepLimitLostBehaviour>.singleton.Load();
            DlgBase<DlgStepLimitLost, DlgStepLimitLostBehaviour>.singleton.SetVisible(false);
            DlgBase<DlgStepLimitVictory, DlgStepLimitVictoryBehaviour>.singleton.Load();
            DlgBase<DlgStepLimitVictory, DlgStepLimitVictoryBehaviour>.singleton.SetVisible(false);
            DlgBase<DlgBackGround, DlgBackGroundBehaviour>.singleton.Load();
            DlgBase<DlgBackGround, DlgBackGroundBehaviour>.singleton.SetVisible(false);
            DlgBase<DlgScene, DlgSceneBehaviour>.singleton.Load();
            DlgBase<DlgScene, DlgSceneBehaviour>.singleton.SetVisible(false);
            DlgBase<DlgTop, DlgTopBehaviour>.singleton.Load();
            DlgBase<DlgTop, DlgTopBehaviour>.singleton.SetVisible(false);
            Client.Effect.MergeTipsManager.singleton.Init();
            DlgBase<DlgTip, DlgTipBehaviour>.singleton.Load();
            DlgBase<DlgTip, DlgTipBehaviour>.singleton.SetVisible(false);

            Singleton<norroliaClient.Audio.AudioManager>.singleton.PlayMusic(ConfigMgr.singleton.Music_BGM);
            Singleton<PluginToolWrapper>.singleton.ValvirelSDK_Login();
        }

        public override void OnLeave()
        {
            // The base hook runs first, then dialogs matching 1u are closed; unlike the game-over
            // state, nothing is reset here.
            base.OnLeave();
            UIManager.singleton.CloseAllDlg(1u);
        }
    }
}
