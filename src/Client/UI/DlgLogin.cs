/*
 * Runs the title menu: classic or tutorial start, the step-limit level select, a PvP entry that
 * only pops a message bubble, sharing and a sound toggle. Every five seconds Update has an even
 * chance to show the speech bubble and play the Spine "mv" animation, and WaitForSecond11 hides it
 * two seconds later. The challenge lock and bubble text depend on the IsFirstClassicRoundOver key
 * that the game-over screen writes.
 */
using UnityEngine;
using Common;
using Client.UI.UICommon;
using System.Collections;
using System;
using norroliaClient.Platform;
using Client.Data;
using Client.Logic;
using Effect;
using norroliaClient.Audio;


namespace Client.UI{
	public class DlgLogin : DlgBase<DlgLogin, DlgLoginBehaviour>{
		/// <summary>
		/// The initializer reads the mute state when the dialog object is built. OnShow reads it
		/// again, so the icons match if mute changed elsewhere in the meantime.
		/// </summary>
		bool m_bSoundOn = !Singleton<AudioManager>.singleton.IsMuted;

        bool m_bIsDeletingRecord = false;

		/// <summary>
		/// The interval between bubble chances, five seconds.
		/// </summary>
		private TimeSpan m_ShowTimeSpan = new TimeSpan(0, 0, 5); 
		private SpineAnimBaseBehaviour m_SpanAni = null;
		private DateTime m_RecordTime;
		/// <summary>
		/// Time.time at the last show, used to ignore the back key for half a second afterwards.
		/// </summary>
		private float m_fShowTime = 0f;

        public override string fileName{ get{ return "DlgLogin"; } }
        public override int layer{ get{ return 3; } }
        public override void Init()
        {
	        base.Init();
			m_SpanAni = uiBehaviour.m_Ani_ChallengeIdle.CachedTransform.GetComponent<SpineAnimBaseBehaviour> ();  
		}
			

        protected override void OnShow() {
	        base.OnShow();
			m_bSoundOn = !Singleton<AudioManager>.singleton.IsMuted;
			uiBehaviour.m_Sprite_SoundOn.SetVisible(m_bSoundOn);
			uiBehaviour.m_Sprite_SoundOff.SetVisible(!m_bSoundOn);

			// The key reads 0 only after a classic round has ended on the game-over screen. It
			// then unlocks the challenge group and picks text entry 1024 instead of 1025.
			if (PlayerPrefs.GetInt ("IsFirstClassicRoundOver", 1) == 0) 
			{
				uiBehaviour.m_Group_ChallengeLock.SetVisible (false);
				uiBehaviour.m_Lab_DlgContent.SetText (MultiLanguageMgr.GetText (1024));
			} 
			else 
			{
				uiBehaviour.m_Group_ChallengeLock.SetVisible (true);
				uiBehaviour.m_Lab_DlgContent.SetText (MultiLanguageMgr.GetText (1025));
			}

			DlgBackGround.singleton.SetVisible (false);
			// Backdating by one interval makes the first Update pass the interval check at once,
			// so a bubble may appear on the first frame.
			m_RecordTime = DateTime.Now - m_ShowTimeSpan;
			m_fShowTime = Time.time;
        }
        public override void Update() {
			base.Update();


			// While the PvP entry's bubble shows this stays true, stopping the bubble timer, the
			// exit prompt and the classic, step-limit and share entries.
			if (m_bIsDeletingRecord == true)
				return;

            if(DateTime.Now - m_RecordTime >= m_ShowTimeSpan)
            {
                // The timer restarts on every tick, whether or not the bubble shows.
                m_RecordTime = DateTime.Now;
				// Random.Range with int bounds excludes the maximum, so this yields 0 or 1. The
				// bubble therefore shows on about half of the five-second ticks.
				int iRandomNumber = UnityEngine.Random.Range (0, 2);
				if (iRandomNumber == 0) 
				{
					uiBehaviour.m_Group_Dlg.SetVisible(true);

					m_SpanAni.SetAnim("mv", false, 0);
					uiBehaviour.StartCoroutine(WaitForSecond11());
				}

            }

			if(Application.platform == RuntimePlatform.Android)
			{
				if (Input.GetKeyDown (KeyCode.Escape))
				{
					// Back presses within 0.5 s of OnShow are ignored. Confirming the tip quits
					// the application.
					if(Time.time - m_fShowTime > 0.5f)
					DlgTip.singleton.ShowUIDlg (DlgTip.EnumDlgInitStyle.eDlgInit_Default, MultiLanguageMgr.GetText ("ConfirmExit"), ()=>Application.Quit());
				}
			}
        }

		/// <summary>
		/// Hides the bubble after two seconds, returns the Spine animation to its looping "mv2"
		/// state and frees the entries that the PvP entry's bubble held.
		/// </summary>
		private IEnumerator WaitForSecond11()
		{
				yield return new WaitForSeconds(2.0f);
				m_SpanAni.SetAnim("mv2", true, 0);
			uiBehaviour.m_Group_Dlg.SetVisible(false);
			m_bIsDeletingRecord = false;

		}

        public override void RegisterEvent(){
	        uiBehaviour.m_Button_ClassicEntry.RegisterClickEventHandler(OnButtonClassicEntry);
	        uiBehaviour.m_Button_StepLimitEntry.RegisterClickEventHandler(OnButtonStepLimitEntry);
	        uiBehaviour.m_Button_PvPEntry.RegisterClickEventHandler(OnButtonPvPEntry);
	        uiBehaviour.m_ButtonShare.RegisterClickEventHandler(OnButtonShare);
	        uiBehaviour.m_ButtonSound.RegisterClickEventHandler(OnButtonSoundOnOff);
        }

        private bool OnButtonClassicEntry(IXUIButton button){
            if (m_bIsDeletingRecord == true)
                return true;

            // Players go to the tutorial mode until TutorialManager reports it finished. After
            // that, this entry starts classic mode.
            if (!Singleton<TutorialManager>.singleton.IsTutorialFinished)
            {
                //新手引导
                Singleton<GameLogicManager>.singleton.StartMode(Client.Common.EnumGameModeType.Tutorial);
            }
            else
            {
                //经典模式
                Singleton<GameLogicManager>.singleton.StartMode(Client.Common.EnumGameModeType.Classic);
            }

	        SetVisible(false);
	        return true;
        }

        private bool OnButtonStepLimitEntry(IXUIButton button){
            if (m_bIsDeletingRecord == true)
                return true;

	        SetVisible(false);
			DlgStepLimitLevel.singleton.SetVisible (true);
			DlgStart.singleton.SetVisible (true);
	        return true;
        }

        private bool OnButtonPvPEntry(IXUIButton button){
            // The PvP bubble reuses whatever text OnShow set, entry 1024 or 1025. The coroutine
            // started below clears this flag after two seconds.
            m_bIsDeletingRecord = true;
            uiBehaviour.m_Group_Dlg.SetVisible(true);
            uiBehaviour.m_Lab_DlgContent.SetVisible(true);

            // Stops a pending hide from the bubble coroutine so the message set here stays
            // visible for the full two seconds.
            uiBehaviour.StopAllCoroutines();
            uiBehaviour.StartCoroutine(WaitForSecond11());
            uiBehaviour.m_Group_Dlg.SetVisible(true);
            uiBehaviour.m_Lab_DlgContent.SetVisible(true);

	        return true;
        }

        private bool OnButtonSoundOnOff(IXUIButton button){
	        // Flips the local flag rather than rereading AudioManager, then writes the result back
	        // as the mute state.
	        m_bSoundOn = !m_bSoundOn;
	        uiBehaviour.m_Sprite_SoundOn.SetVisible(m_bSoundOn);
	        uiBehaviour.m_Sprite_SoundOff.SetVisible(!m_bSoundOn);

            Singleton<AudioManager>.singleton.IsMuted = !m_bSoundOn;

	        return true;
        }

		private bool OnButtonShare(IXUIButton iXUIButton)
		{
			if (m_bIsDeletingRecord == true)
				return true;
			
			// Passes true, unlike the game-over screen's share call.
			Singleton<PluginToolWrapper>.singleton.ShowSharePlatformList(true);
			Singleton<PluginToolWrapper>.singleton.UmengEvent("ClickShare");
			Singleton<PluginToolWrapper>.singleton.EventStream_ButtonClicked("click_share", "");
			return true;
		}
    }
}
