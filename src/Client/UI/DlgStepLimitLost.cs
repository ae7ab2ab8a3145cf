/*
 * Runs the dialog shown when a step-limit level is lost. When shown, it fills in the current level
 * number and sets the video and share buttons, then waits for clicks. Retry restarts the round in
 * place. With no energy left, Retry instead goes back to the level map and opens the energy
 * purchase dialog. Close and the Android back key both return to the level map through BackMap.
 * Classic switches to the classic round mode, and the game mode button slides a bottom panel up or
 * down, with m_bBottomUp tracking which animation played last.
 */
using UnityEngine;
using norroliaClient;
using norroliaClient.Audio;
using norroliaClient.Platform;
using norroliaClient.Network;
using Client.GameMain;
using Client.UI.UICommon;
using Client.Logic;
using Client.Data;
using Client.Logic.GameMode;
using Client.Logic.Global;


namespace Client.UI
{
    public class DlgStepLimitLost : DlgBase<DlgStepLimitLost, DlgStepLimitLostBehaviour>
    {

        int m_nGameCount = 0;

        /// <summary>
        /// Starts true, so the first game mode click flips it to false and plays BottomDown; later
        /// clicks alternate between the two animations.
        /// </summary>
        bool m_bBottomUp = true;

        public override string fileName
        {
            get
            {
                return "DlgStepLimitLost";
            }
        }

        public override uint Type
        {
            get { return 8u; }
        }

        public override int layer
        {
            get
            {
                return (int)UINodeBehaviour.EnumUIHierarchyLayer.eUILayerPlot;
            }
        }

        public override void Init()
        {
        }

        public override void Reset()
        {
        }

        protected override void OnShow()
        {
            base.OnShow();

            ShowButtons();
            Refresh();

            uiBehaviour.m_Button_Share.SetVisible(false); 

            // Shows the bare level number, so level 12 appears as 12, unlike the victory dialog,
            // which puts a localized word before it.
            uiBehaviour.m_LabelLevelNum.SetText(GameModeStepLimit.Singleton.CurrentLevel.ToString());
            uiBehaviour.m_Button_Video.SetVisible(false); 
        }

        private void ShowButtons()
        {
            // Prepared keeps this from touching uiBehaviour widgets before the dialog's UI is
            // ready; in that case no button visibility changes at all.
            if (!Prepared)
                return;
            // The video button is shown only if a rewarded interstitial is reported ready at the
            // moment this runs.
            bool bIsVideoReady = PluginToolWrapper.singleton.IsIncentInterstitialReady();
            uiBehaviour.m_Button_Video.SetVisible(bIsVideoReady);

            m_nGameCount++;
            uiBehaviour.m_Button_Share.SetVisible(true);
        }

        public override void Update()
        {
            base.Update();

            // Back key handling exists only on Android; on other platforms Update does nothing
            // beyond the base class.
            if (Application.platform == RuntimePlatform.Android)
            {
                // GetKeyDown is true only in the first frame of a press, so this branch runs once
                // a press.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    // A visible tip dialog takes the back press first, so one press closes the tip
                    // and a second press leaves to the map.
                    if (DlgTip.singleton.IsVisible())
                    {
                        DlgTip.singleton.SetVisible(false);
                    }
                    else
                        BackMap();
                }
            }
        }

        protected override void OnRefresh()
        {
            base.OnRefresh();
        }

        public override void RegisterEvent()
        {
            // Binds each button to its handler; every handler returns true except the game mode
            // handler when no Animation component is found.
            uiBehaviour.m_Button_Video.RegisterClickEventHandler(OnButtonVideoClick);
            uiBehaviour.m_Button_Share.RegisterClickEventHandler(OnButtonShareClick);
            uiBehaviour.m_ButtonRetry.RegisterClickEventHandler(OnButtonRetryClick);
            uiBehaviour.m_ButtonClose.RegisterClickEventHandler(OnButtonCloseClick);
            uiBehaviour.m_ButtonClassic.RegisterClickEventHandler(OnButtonClassicClick);
            uiBehaviour.m_ButtonGameMode.RegisterClickEventHandler(OnButtonGameModeClick);
        }

        private bool OnButtonGameModeClick(IXUIButton iXUIButton)
        {
             // The Animation is looked up on every click rather than cached. If the object has
             // none, the method returns false before toggling m_bBottomUp, so the flag stays in
             // step with the last animation actually played.
             Animation animation = uiBehaviour.m_AnimationBottom.CachedGameObject.GetComponent<Animation>();
            if(null == animation)
            {
                return false;
            }

            m_bBottomUp = !m_bBottomUp;
            if (m_bBottomUp)
            {
                animation.Play("BottomUp");
            }
            else
            {
                animation.Play("BottomDown");
            }

            return true;
        }

        private bool OnButtonClassicClick(IXUIButton iXUIButton)
        {
            // Starts classic round mode directly; this handler does not hide this dialog itself.
            GameLogicManager.singleton.StartMode(Client.Common.EnumGameModeType.ClassicRound);
            return true;
        }

        private bool OnButtonRetryClick(IXUIButton iXUIButton)
        {
            // Only an exact count of zero takes the no-energy path. That path shows the level map
            // like BackMap but without restarting the map music, and opens the energy purchase
            // dialog on top.
            if(EnergyManager.singleton.CurrentEnergy == 0)
            {
                DlgStepLimitGame.singleton.SetVisible(false);
                DlgStepLimitLevel.singleton.SetVisible(true);
                DlgStart.singleton.SetVisible(true);

                DlgBuyEnergy.singleton.SetVisible(true);
                DlgStepLimitLost.singleton.SetVisible(false);
            }
            else
            {
                // Hides this dialog and reshows the in-game dialogs before the board is rebuilt.
                // Then Spawn(true) is called on the hexagon set, the controller is reset, and the
                // game logic restarts its current mode, in that order.
                DlgStepLimitLost.singleton.SetVisible(false);

                DlgScene.singleton.SetVisible(true);
                DlgTop.singleton.SetVisible(true);
                DlgController.singleton.SetVisible(true);
                HexagonSet.singleton.Spawn(true);
                DlgController.singleton.Reset();
                GameLogicManager.singleton.ReStart();
            }
            return true;
        }

        private bool OnButtonCloseClick(IXUIButton iXUIButton)
        {
            // Close and the Android back key share BackMap, so both leave by exactly the same
            // route.
            BackMap();

            return true;
        }

        private bool OnButtonVideoClick(IXUIButton uiButton)
        {
            // Readiness is checked again at click time because it can change after OnShow. Once
            // the ad is started, the button is hidden so the same offer is not started a second
            // time from this dialog.
            if (PluginToolWrapper.singleton.IsIncentInterstitialReady())
            {
                PluginToolWrapper.singleton.ShowRewardedInterstitial();
                uiBehaviour.m_Button_Video.SetVisible(false);
            }

            return true;
        }

        private bool OnButtonShareClick(IXUIButton uiButton)
        {
            // Share only shows the localized NotYetOpen text in a default-style tip dialog.
            DlgTip.singleton.ShowUIDlg(DlgTip.EnumDlgInitStyle.eDlgInit_Default, MultiLanguageMgr.GetText("NotYetOpen"));
            return true;
        }

        private bool OnButtonInviteClick(IXUIButton uiButton)
        {
            PluginToolWrapper.singleton.ShowFaceBookInvite();
            return true;
        }

        private bool OnButtonAppraiseClick(IXUIButton uiButton)
        {
            DlgTip.singleton.ShowUIDlg(DlgTip.EnumDlgInitStyle.eDlgInit_Default, MultiLanguageMgr.GetText("NotYetOpen"));
            return true;
        }

        private bool OnButtonPointClick(IXUIButton uiButton)
        {
            PluginToolWrapper.singleton.AppraiseFaceBook();
            return true;
        }

        private bool OnButtonHomeClick(IXUIButton uiButton)
        {
            BackHome();
            return true;
        }

        private void BackMap()
        {
            // Hides the game screen, shows the level map and start dialogs, and switches music
            // back to the configured background track. This dialog is hidden last.
            DlgStepLimitGame.singleton.SetVisible(false);
            DlgStepLimitLevel.singleton.SetVisible(true);
            DlgStart.singleton.SetVisible(true);
            AudioManager.singleton.PlayMusic(ConfigMgr.singleton.Music_BGM);

            SetVisible(false);
        }

        private void BackHome()
        {
            SetVisible(false);
            ClientMain.singleton.ChangeGameState(Client.Common.EnumGameState.MainMenu);

            DlgStepLimitGame.singleton.SetVisible(false);
            DlgPause.singleton.SetVisible(false);
        }

        private bool OnButtonReStartClick(IXUIButton uiButton)
        {
            SetVisible(false);
            if (GameLogicManager.singleton.GameMode == Client.Common.EnumGameModeType.ClassicRound)
            {
                PluginToolWrapper.singleton.LogBehaviour(4, "");
                DlgPause.singleton.SetVisible(false);
                GameLogicManager.singleton.StartMode(GameLogicManager.singleton.GameMode);

                if (UserOptions.Singleton.IsFirstStartGame)
                {
                    PluginToolWrapper.singleton.UmengEvent("RestartWhenFirstRoundFinish");
                    PluginToolWrapper.singleton.EventStream_Level_played(2, "restartwhenfirstroundfinish");
                    UserOptions.Singleton.IsFirstStartGame = false;
                }
                PluginToolWrapper.singleton.UmengEvent("PlayClassic");
                if (UserOptions.Singleton.IsFirstDay)
                {
                    PluginToolWrapper.singleton.UmengEvent("NewUserPlayClassic");
                    PluginToolWrapper.singleton.EventStream_Level_played(2, "newuserplayclassic");
                }
                PluginToolWrapper.singleton.UmengEventBegin("RoundTime");
                PluginToolWrapper.singleton.EventStream_Level_started(2,"roundtime");
                if (UserOptions.Singleton.IsFirstDay)
                {
                    PluginToolWrapper.singleton.UmengEventBegin("NewUserRoundTime");
                    PluginToolWrapper.singleton.EventStream_Level_started(2, "newuserroundtime");
                }
                UserOptions.Singleton.NewRecored = false;
                UserOptions.Singleton.IsLastGameOver = false;
            }
            else
            {
                SetVisible(false);
                DlgTop.singleton.SetVisible(false);
                DlgController.singleton.SetVisible(false);
                DlgBackGround.singleton.SetVisible(false);
                DlgStart.singleton.SetVisible(true);
                DlgStepLimitLevel.singleton.SetVisible(true);
            }
            return true;
        }

        private bool OnCheckboxSoundCheck(IXUICheckBox uiCheckbox)
        {
            AudioManager.singleton.IsMuted = uiCheckbox.bChecked;
            return true;
        }

        private bool OnButtonGameCenterClick(IXUIButton uiButton)
        {
            GameCenterManager.GetInstance().ShowLeaderboard(); ;
            return true;
        }
    }
}
