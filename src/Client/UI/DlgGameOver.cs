/*
 * Runs the end-of-round screen. OnShow logs the score and duration, shows the new-record marker,
 * turns the score into gold through a config divisor, counts the score label up, and starts the
 * step-limit tutorial after the first classic round. Its buttons go home, restart the current game
 * mode, open the step-limit level select, share, or toggle the bottom panel animation. Several
 * handlers send one-time analytics gated by UserOptions.IsFirstStartGame and PlayerPrefs flags,
 * and BackHome clears IsFirstStartGame. The adventure, home, restart and share paths each hide
 * DlgTutorial while the step-limit tutorial is at step one.
 */
using Client.GameMain;
using Client.Logic;
using Client.UI.UICommon;
using Common;
using System.Collections;
using Game;
using norroliaClient;
using norroliaClient.Platform;
using Client.Data;
using norroliaClient.Audio;
using System;
using UnityEngine;

namespace Client.UI
{
	public class DlgGameOver : DlgBase<DlgGameOver, DlgGameOverBehaviour>
	{
		public override string fileName { get { return "DlgGameOver"; } }

		int m_nGameCount = 0;

		public override uint Type { get { return 8; } }
		public override int layer { get { return -3; } }

		/// <summary>
		/// Tracks which bottom-panel animation played last. Because it starts true, the first
		/// game-mode click plays "BottomDown".
		/// </summary>
		bool m_bBottomUp = true;

		public override void Init()
		{
		}

		public override void Reset()
		{ 
		}

		protected override void OnShow()
		{
			base.OnShow();
			// ShowButtons runs first, but the last two lines of OnShow set the video and share
			// buttons again. So on every show the video button ends hidden and share ends visible.
			ShowButtons();
			Refresh();
            // Logged as the score and GameLogicManager's round duration, joined by a comma.
            string datas = string.Format("{0},{1}", Singleton<Client.GameMain.PlayerRole>.singleton.Score ,Singleton<GameLogicManager>.singleton.GetDurationTime());
            Singleton<PluginToolWrapper>.singleton.LogBehaviour(7, datas);

            bool bIsNewRecored = UserOptions.Singleton.NewRecored;
			
			uiBehaviour.m_SpriteNewRecored.CachedGameObject.SetActive(bIsNewRecored);
			// The record flag is consumed here, so a later showing displays the marker only if the
			// flag has been set true again.
			UserOptions.Singleton.NewRecored = false;

			int outputGoldPara = 0;
            // The divisor comes from config as text. If it does not parse, the gold shown stays 0
            // and an error is logged.
            bool success = int.TryParse(DataConfigManager.Instance.GetDataById("OutputGoldCountParameter").Value, out outputGoldPara);

			int nGetGold = 0;

			// Integer division truncates: a score of 1234 with a divisor of 100 gives 12 gold.
			if (success)
				nGetGold = (int)Singleton<PlayerRole>.singleton.Score / outputGoldPara;
			else
				UnityEngine.Debug.LogError("OutputGoldCountParameter is not aviable");

			uiBehaviour.m_Label_GetGold.SetText(nGetGold.ToString());

			// The count-up runs as a coroutine on the behaviour, so OnShow returns at once while
			// the score label animates over later frames.
			uiBehaviour.StartCoroutine(TweenLabelScore());

			// The key defaults to 1, so only the first game over that reaches here starts tutorial
			// step one. Writing 0 also unlocks the challenge group in DlgLogin's OnShow.
			if (UnityEngine.PlayerPrefs.GetInt("IsFirstClassicRoundOver", 1) == 1)
			{
				Singleton<TutorialManager>.singleton.SetStepLimitTutorialStepOne();
				UnityEngine.PlayerPrefs.SetInt("IsFirstClassicRoundOver", 0);
			}

			uiBehaviour.m_Button_Video.SetVisible(false);
			uiBehaviour.m_Button_Share.SetVisible(true);
		}

		void ShowButtons()
		{
            // Until Prepared is true, the game count and button visibility are left unchanged.
            if (!Prepared)
                return;

            // The video button follows PluginToolWrapper's IsIncentInterstitialReady result at the
            // moment of showing.
            bool bIsIncentInterstitialReady = Singleton<PluginToolWrapper>.singleton.IsIncentInterstitialReady();
            uiBehaviour.m_Button_Video.SetVisible(bIsIncentInterstitialReady);

			m_nGameCount++;

			uiBehaviour.m_Button_Share.SetVisible(true);
		}

		IEnumerator TweenLabelScore()
		{
			int i = 0;
			uint score = 0;
			uint totalScore = Singleton<PlayerRole>.singleton.Score;
			while (i <= 50)
			{
				// i runs from 0 to 50, giving 51 label updates. With totalScore 1000, i = 25 gives
				// 1000 * 25 / 50.0 = 500. The last step uses totalScore itself, because the float
				// product can round away from the exact value for large scores.
				score = (i == 50) ? totalScore:(uint)(totalScore * i / 50.0f);
				uiBehaviour.m_Label_Score.SetText(score.ToString());
				// WaitForSeconds resumes on a later frame, so each step takes at least one frame
				// and the count-up runs longer at low frame rates.
				yield return new UnityEngine.WaitForSeconds(0.01f);
				++i;
			}
		}

        public override void Update()
        {
            // GetKeyDown is true only in the first frame of a press, so one press acts once.
            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android && UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
            {
                // On the Android back key, an open tip is closed first. Only a press with no tip
                // showing goes home.
                if(DlgTip.singleton.IsVisible())
                {
                    DlgTip.singleton.SetVisible(false);
                }
                else
                    BackHome();
            }
        }

		protected override void OnRefresh()
		{
			base.OnRefresh();
		}

		public override void RegisterEvent()
		{
			uiBehaviour.m_Button_GameCenter.RegisterClickEventHandler(OnButtonAppraiseClick);
			uiBehaviour.m_Button_Home.RegisterClickEventHandler(OnButtonHomeClick);
			uiBehaviour.m_Button_ReStart.RegisterClickEventHandler(OnButtonReStartClick);
			uiBehaviour.m_Button_Video.RegisterClickEventHandler(OnButtonVideoClick);
			uiBehaviour.m_Button_Share.RegisterClickEventHandler(OnButtonShareClick);
			uiBehaviour.m_ButtonGameMode.RegisterClickEventHandler(OnButtonGameModeClick);
			uiBehaviour.m_ButtonAdventure.RegisterClickEventHandler(OnButtonAdventureClick);
		}

		/// <summary>
		/// Leaves the game-over screen for the step-limit level select. It hides this dialog and
		/// DlgTop, restarts the background music, and shows DlgStepLimitLevel with DlgStart. Two
		/// statistic events are sent on every click, plus a one-time event on the first click while
		/// IsFirstStartGame is still true.
		/// </summary>
		private bool OnButtonAdventureClick(IXUIButton iXUIButton)
		{
            if (UserOptions.Singleton.IsFirstStartGame)
            {
                if (PlayerPrefs.GetInt("IsFirstClickAdventure", 1) == 1)
                {
                    // The one-time event carries the seconds since startup, Time.time truncated to
                    // an int.
                    Singleton<StatisticEvent>.singleton.Event("CountFirstPressAdventureButtonInOver", null, (int)UnityEngine.Time.time);
                    PlayerPrefs.SetInt("IsFirstClickAdventure", 0);
                }
            }

			Singleton<StatisticEvent>.singleton.Event("AdventureWhenFinish", null, -1);
			SetVisible(false);

			if (Singleton<TutorialManager>.singleton.StepLimtTutuorialStep == 1)
			{
				DlgTutorial.singleton.SetVisible(false);
			}

			Singleton<AudioManager>.singleton.PlayMusic(Singleton<ConfigMgr>.singleton.Music_BGM);
			DlgTop.singleton.SetVisible(false);
			DlgStepLimitLevel.singleton.SetVisible(true);
			DlgStart.singleton.SetVisible(true);
			Singleton<StatisticEvent>.singleton.Event("PressAdventureInClassicOver", null, -1);


			return true;
		}

		private bool OnButtonGameModeClick(IXUIButton iXUIButton)
		{
			UnityEngine.Animation animatin = uiBehaviour.m_AnimationBottom.CachedGameObject.GetComponent<UnityEngine.Animation>();

			// Without an Animation component, the click returns false and leaves the toggle state
			// unchanged.
			if (animatin == null)
			{
				return false;
			}
			// The flag flips before playing, so clicks alternate between "BottomDown" and
			// "BottomUp".
			m_bBottomUp = !m_bBottomUp;

			if (m_bBottomUp)
			{
				animatin.Play("BottomUp");
			}
			else
			{
				animatin.Play("BottomDown");
			}

			return true;
		}

		/// <summary>
		/// No video plays here; the click only shows the "NotYetOpen" tip.
		/// </summary>
		private bool OnButtonVideoClick(IXUIButton uiButton)
		{
			DlgTip.singleton.ShowUIDlg(DlgTip.EnumDlgInitStyle.eDlgInit_Default, MultiLanguageMgr.GetText("NotYetOpen"), null);
			return true;
		}

		//分享到社交平台
		private bool OnButtonShareClick(IXUIButton uiButton)
		{
			Singleton<StatisticEvent>.singleton.m_nClickShareCount++;
			
			if (Singleton<TutorialManager>.singleton.StepLimtTutuorialStep == 1)
			{
				DlgTutorial.singleton.SetVisible(false);
			}

			// Opens the share list with no argument, unlike DlgLogin's share entry, which passes
			// true.
			Singleton<PluginToolWrapper>.singleton.ShowSharePlatformList();
			Singleton<PluginToolWrapper>.singleton.UmengEvent("ClickShare");
			Singleton<PluginToolWrapper>.singleton.EventStream_ButtonClicked("click_share", "");

			return true;
		}

		//invite facebook
		private bool OnButtonInviteClick(IXUIButton uiButton)
		{
			Singleton<PluginToolWrapper>.singleton.ShowFaceBookInvite();
			return true;
		}

		//appreciate
		private bool OnButtonAppraiseClick(IXUIButton uiButton)
		{
			DlgTip.singleton.ShowUIDlg(DlgTip.EnumDlgInitStyle.eDlgInit_Default, MultiLanguageMgr.GetText("NotYetOpen"), null);
			return true;
		}

		//to facebook point
		private bool OnButtonPointClick(IXUIButton uiButton)
		{
			Singleton<PluginToolWrapper>.singleton.AppraiseFaceBook();
			return true;
		}

		private bool OnButtonHomeClick(IXUIButton uiButton)
		{
			BackHome();
			return true;
		}

		/// <summary>
		/// Shared by the home button and the Android back key. The first-click flag is checked
		/// before IsFirstStartGame is cleared at the end, so the one-time event can fire only while
		/// that flag is still true. It then switches the game state to Start and hides DlgTop,
		/// DlgPause and this dialog.
		/// </summary>
		void BackHome()
		{
			if (Singleton<TutorialManager>.singleton.StepLimtTutuorialStep == 1)
			{
				DlgTutorial.singleton.SetVisible(false);
			}

            if (UserOptions.Singleton.IsFirstStartGame)
            {
                if (PlayerPrefs.GetInt("IsFirstClickBackHome", 1) == 1)
                {
                    Singleton<StatisticEvent>.singleton.Event("CountFirstPressHomeButtonInPause", null, -1);
                    PlayerPrefs.SetInt("IsFirstClickBackHome", 0);
                }
            }

			Singleton<AudioManager>.singleton.PlayMusic(Singleton<ConfigMgr>.singleton.Music_BGM);
			Singleton<ClientMain>.singleton.ChangeGameState(Client.Common.EnumGameState.Start);
			DlgTop.singleton.SetVisible(false);
			DlgPause.singleton.SetVisible(false);
            UserOptions.Singleton.IsFirstStartGame = false;
            SetVisible(false);
        }

		/// <summary>
		/// Restarts whatever mode GameLogicManager already holds. The restart happens in every
		/// case. The method returns true only when IsFirstStartGame is set; in that case the
		/// round-start analytics are sent first and the NewRecored and IsLastGameOver flags are
		/// cleared.
		/// </summary>
		private bool OnButtonReStartClick(IXUIButton uiButton)
		{
			if (Singleton<TutorialManager>.singleton.StepLimtTutuorialStep == 1)
			{
				DlgTutorial.singleton.SetVisible(false);
			}

            if (UserOptions.Singleton.IsFirstStartGame)
            {
                if (PlayerPrefs.GetInt("IsFirstClickReStart", 1) == 1)
                {
                    Singleton<StatisticEvent>.singleton.Event("CountFirstPressRestartButtonInPause", null, -1);
                    PlayerPrefs.SetInt("IsFirstClickReStart", 0);
                }
            }

			Singleton<PluginToolWrapper>.singleton.LogBehaviour(4, "Game overreStart");
			DlgPause.singleton.SetVisible(false);
			Singleton<GameLogicManager>.singleton.StartMode(Singleton<GameLogicManager>.singleton.GameMode);

            if (UserOptions.Singleton.IsFirstStartGame)
            {
                Singleton<PluginToolWrapper>.singleton.UmengEvent("PlayClassic");

                // New-user variants of the play and round-time events are sent only when
                // IsFirstDay is also true.
                if (UserOptions.Singleton.IsFirstDay)
                {
                    Singleton<PluginToolWrapper>.singleton.UmengEvent("NewUserPlayClassic");
                    Singleton<PluginToolWrapper>.singleton.EventStream_Level_played(2, "newuserplayclassic");
                }

                Singleton<PluginToolWrapper>.singleton.UmengEventBegin("RoundTime");
                Singleton<PluginToolWrapper>.singleton.EventStream_Level_started(2, "roundtime");

                if (UserOptions.Singleton.IsFirstDay)
                {
                    Singleton<PluginToolWrapper>.singleton.UmengEventBegin("NewUserRoundTime");
                }

                UserOptions.Singleton.NewRecored = false;
                UserOptions.Singleton.IsLastGameOver = false;
                return true;
            }

            return false;
		}

		private bool OnCheckboxSoundCheck(IXUICheckBox uiCheckbox)
		{
			// The checkbox maps directly to mute: checked means muted.
			Singleton<AudioManager>.singleton.IsMuted = uiCheckbox.bChecked;
			return true;
		}

		private bool OnButtonGameCenterClick(IXUIButton uiButton)
		{
			GameCenterManager.GetInstance().ShowLeaderboard();
			return true;
		}
	}
}
