/*
 * Runs the dialog shown when a step-limit level is won. When shown, it reports the gold reward and
 * counts the score label up from zero in a coroutine. It also shows the level caption and sets up
 * the video and share buttons. Next advances to the following level, or returns to the level map
 * at certain milestone levels. Share opens the platform share list and records the click, Classic
 * starts the classic round mode, and the game mode button slides a bottom panel up or down, with
 * m_bBottomUp tracking the last animation played.
 */
using UnityEngine;
using System.Collections;
using norroliaClient;
using norroliaClient.Audio;
using norroliaClient.Platform;
using norroliaClient.GameWizard;
using norroliaClient.Network;
using Client.GameMain;
using Client.UI.UICommon;
using Client.Logic;
using Client.Logic.GameMode;
using Client.Data;


namespace Client.UI
{
    public class DlgStepLimitVictory : DlgBase<DlgStepLimitVictory, DlgStepLimitVictoryBehaviour>
    {
        int m_nGameCount = 0;

        /// <summary>
        /// Starts true, so the first game mode click flips it and plays BottomDown; later clicks
        /// alternate.
        /// </summary>
        bool m_bBottomUp = true;

        public override string fileName
        {
            get
            {
                return "DlgStepLimitVictory";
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

            // The quest clear sprite is activated again on every show.
            uiBehaviour.m_SpriteQuestClear.CachedGameObject.SetActive(true);
            // Gold stays 0 unless the game is in step-limit mode and the level was won. For
            // example, a won level whose data gives RewardGold 30 shows 30, and any other case
            // shows 0.
            uint gold = 0;
            
            if(GameLogicManager.singleton.GameMode == Client.Common.EnumGameModeType.StepLimit)
            {
                if (GameModeStepLimit.Singleton.CurrentWin)
                {
                    gold = (uint)GameModeStepLimit.Singleton.DataSteplimitlevelCurrent.RewardGold;
                }
            }

            uiBehaviour.m_Label_GetGold.SetText(gold.ToString());

            // Started on uiBehaviour because Unity coroutines need a MonoBehaviour; it keeps
            // running after OnShow returns, unless that object is deactivated, and updates the
            // score label over roughly half a second.
            uiBehaviour.StartCoroutine(TweenLabelScore());

            // Caption is the localized Level word, a space and the number, so in English level 12
            // reads Level 12.
            uiBehaviour.m_LabelLevelNum.SetText(MultiLanguageMgr.GetText("Level") + " " + GameModeStepLimit.Singleton.CurrentLevel.ToString());
            
            uiBehaviour.m_Button_Video.SetVisible(false);
            uiBehaviour.m_Button_Share.SetVisible(true);
        }

        private void ShowButtons()
        {
            // Prepared keeps this from touching uiBehaviour widgets before the dialog's UI is
            // ready; in that case neither button changes.
            if (!Prepared)
                return;
            bool bIsVideoReady = PluginToolWrapper.singleton.IsIncentInterstitialReady();
            uiBehaviour.m_Button_Video.SetVisible(bIsVideoReady);

            m_nGameCount++;
            uiBehaviour.m_Button_Share.SetVisible(true);
        }

        IEnumerator TweenLabelScore()
        {
            // Counts i from 0 to 50 inclusive, so the label is set 51 times. Each wait lasts at
            // least 0.01 seconds and at least one frame.
            int i = 0;
            uint score = 0;
            // The total is read once when the coroutine starts, so later changes to the score are
            // not shown by this tween.
            uint totalScore = PlayerRole.singleton.Score;

            while (true)
            {
                if (i > 50)
                {
                    break;
                }

                // Each step shows i/50 of the total, truncated. With totalScore 1234, step 25
                // gives 617 and step 49 gives 1209.32, shown as 1209. The last step uses
                // totalScore itself, so float rounding cannot leave the final value off by one.
                score = (i == 50 ? totalScore : (uint)(totalScore * i / 50f));
                uiBehaviour.m_Label_Score.SetText(score.ToString());
                yield return new WaitForSeconds(0.01f);
                i++;
            }
        }

        public override void Update()
        {
            base.Update();
        }

        protected override void OnRefresh()
        {
            base.OnRefresh();
        }

        public override void RegisterEvent()
        {
            // Binds the five buttons; every handler returns true except the game mode handler when
            // no Animation component is found.
            uiBehaviour.m_Button_Video.RegisterClickEventHandler(OnButtonVideoClick);
            uiBehaviour.m_Button_Share.RegisterClickEventHandler(OnButtonShareClick);
            uiBehaviour.m_ButtonNext.RegisterClickEventHandler(OnButtonNextClick);
            uiBehaviour.m_ButtonClassic.RegisterClickEventHandler(OnButtonClassicClick);
            uiBehaviour.m_ButtonGameMode.RegisterClickEventHandler(OnButtonGameModeClick);
        }

        private bool OnButtonGameModeClick(IXUIButton iXUIButton)
        {
            // Looked up on each click. With no Animation present, the method returns false before
            // toggling m_bBottomUp, so the flag matches the last animation actually played.
            Animation animation = uiBehaviour.m_AnimationBottom.CachedGameObject.GetComponent<Animation>();
            if (null == animation)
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

        private bool OnButtonNextClick(IXUIButton iXUIButton)
        {
            int currentLevel = GameModeStepLimit.Singleton.CurrentLevel;
            // Goes to the level map only when the current level is a multiple of 5 and is one
            // below NextLevel. For example, level 10 with NextLevel 11 goes to the map, level 10
            // with NextLevel 15 loads level 11, and level 7 loads level 8.
            if (currentLevel % 5 == 0 && currentLevel == GameModeStepLimit.Singleton.NextLevel - 1)
            {
                DlgStepLimitGame.singleton.SetVisible(false);
                DlgStepLimitLevel.singleton.SetVisible(true);
                DlgStart.singleton.SetVisible(true);
            }
            else
            {
                // Loads the following level's data first and then plays the loaded level.
                GameModeStepLimit.Singleton.LoadLevelData(currentLevel + 1);
                GameModeStepLimit.Singleton.PlayLoadedLevel();
            }

            // This dialog is hidden on both paths, after the next screen has been set up.
            SetVisible(false);

            return true;
        }

        private bool OnButtonVideoClick(IXUIButton uiButton)
        {
            // Here the video button only shows the localized NotYetOpen tip; nothing is played.
            DlgTip.singleton.ShowUIDlg(DlgTip.EnumDlgInitStyle.eDlgInit_Default, MultiLanguageMgr.GetText("NotYetOpen"));
            return true;
        }

        private bool OnButtonShareClick(IXUIButton uiButton)
        {
            // Increments the shared share click counter before opening the platform share list and
            // sending a ClickShare event.
            StatisticEvent.singleton.m_nClickShareCount++;

            PluginToolWrapper.singleton.ShowSharePlatformList();
            PluginToolWrapper.singleton.UmengEvent("ClickShare");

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

        private void BackMap()
        {
            DlgStepLimitGame.singleton.SetVisible(false);
            DlgStepLimitLevel.singleton.SetVisible(true);
            DlgStart.singleton.SetVisible(true);

            SetVisible(false);
        }

        private bool OnButtonHomeClick(IXUIButton uiButton)
        {
            ClientMain.singleton.ChangeGameState(Client.Common.EnumGameState.MainMenu);

            SetVisible(false);
            DlgTop.singleton.SetVisible(false);
            DlgPause.singleton.SetVisible(false);
            UserOptions.Singleton.IsFirstStartGame = false;
            return true;
        }

        private bool OnButtonReStartClick(IXUIButton uiButton)
        {
            if (GameLogicManager.singleton.GameMode == Client.Common.EnumGameModeType.ClassicRound)
            {
                SetVisible(false);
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
                PluginToolWrapper.singleton.EventStream_Level_started(2, "roundtime");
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
