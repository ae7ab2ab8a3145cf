/*
 * Drives the start screen of the step-limit mode: it shows gold, energy and mute state, previews
 * the saved board of a chosen level, draws that level's score progress, and runs the level bonus
 * gift panel. LoadLevelInfo fills the level panel, calls SetPreviewScene to light up board cells
 * from GameSaveMgr data, and calls SetCurrentLevelBonusNumber to lay out the bonus items and
 * rebuild m_listGameObjectBonus. Claiming a bonus goes through GetBonus, which sets
 * m_bShowingGiftDispear and starts the ShowGiftDisappear coroutine. That flag blocks home, the
 * back key, the mask and repeat claims until the coroutine clears it, while Update refreshes
 * energy every frame and handles the Android back key.
 */
using Client.Data;
using Client.Logic;
using Client.GameMain;
using Client.Logic.GameMode;
using Client.Logic.Sound;
using Client.Scene;
using Client.UI.UICommon;
using UnityEngine;
using Client.Common;
using System.Collections;
using System.Collections.Generic;
using norroliaClient;
using norroliaClient.Audio;
using norroliaClient.Platform;

namespace Client.UI
{
    public class DlgStart : DlgBase<DlgStart, DlgStartBehaviour>
    {
        private const int PROGRESS_LENGTH = 400;

        public override string fileName { get { return "DlgStart"; } }
        public override int layer { get { return 1; } }
        public override uint Type { get { return 1u; } }

        /// <summary>
        /// Children of the gift container, rebuilt by SetCurrentLevelBonusNumber and then animated
        /// by GetBonus and ShowGiftDisappear, so a claim only moves the items laid out by the last
        /// LoadLevelInfo.
        /// </summary>
        private List<GameObject> m_listGameObjectBonus = new List<GameObject>();

        public override void Init()
        {
            // Init only syncs the gold label and mute checkbox; the rest of the screen is filled
            // later by OnShow and LoadLevelInfo.
            OnRefresh();
        }

        float m_fLastIdleTime = 0.0f;
        /// <summary>
        /// True while DelayEnterGame waits to start a mode; OnButtonClassicClick checks it so a
        /// second tap during the delay does not start another entry.
        /// </summary>
        bool m_bOnEnterGame = false;
        protected override void OnShow()
        {
            base.OnShow();
            // The checkbox mirrors the muted state, so checked means sound is off, matching
            // OnCheckboxSoundCheck which writes the checked value back to IsMuted.
            uiBehaviour.m_CheckBox_Sound.bChecked = AudioManager.singleton.IsMuted;
            uiBehaviour.m_LabelGold.SetText(PlayerRole.singleton.Gold.ToString());

            // The add-energy button only shows when energy is below the maximum, so a full player
            // cannot open the buy dialog from here; this is only checked on show, not each frame.
            if (EnergyManager.singleton.CurrentEnergy == EnergyManager.singleton.MaxEnergy)
                uiBehaviour.m_Button_AddEnergy.SetVisible(false);
            else
                uiBehaviour.m_Button_AddEnergy.SetVisible(true);
        }
        
        public override void Update()
        {
            base.Update();
            // EnergyManager is ticked from this dialog's Update, so the energy count and refill
            // timer labels advance only while this Update is being called.
            EnergyManager.singleton.Update();
            uiBehaviour.m_Label_EnergyCount.SetText(EnergyManager.singleton.CurrentEnergy.ToString());
            uiBehaviour.m_Label_Time.SetText(EnergyManager.singleton.TimeLeft);

			if (Time.time - m_fLastIdleTime > 5.0f && !m_bOnEnterGame)
			{
				m_fLastIdleTime = Time.time;
			}
            
            if (Application.platform == RuntimePlatform.Android)
            {
                // Input.GetKeyDown is true only in the first frame of a press, so each press
                // closes one layer: tip, then buy-energy, then the whole dialog.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    if (DlgTip.singleton.IsVisible())
                    {
                        DlgTip.singleton.SetVisible(false);
                    }
                    else if (DlgBuyEnergy.singleton.IsVisible())
                    {
                        DlgBuyEnergy.singleton.SetVisible(false);
                    }
                    else
                    {
                        // While the gift disappear coroutine is running, the back key is ignored
                        // so the dialog is not hidden mid-animation, with the coroutine still
                        // touching its widgets.
                        if (m_bShowingGiftDispear)
                        {
                            return;
                        }

                        // With the level info panel or the bonus panel open, the back key does
                        // nothing here rather than closing the whole dialog; those panels are
                        // closed through the mask or their own buttons.
                        if (uiBehaviour.m_AnimationMiddle.IsVisible() || uiBehaviour.m_AnimationBonus.IsVisible())
                        {
                            return;
                        }

                        // Returning home hides this dialog and the step-limit level dialog and
                        // shows the login dialog, the same three steps as BackHome.
                        SetVisible(false);
                        DlgStepLimitLevel.singleton.SetVisible(false);
                        DlgLogin.singleton.SetVisible(true);
                    }
                }
            }
        }

        protected override void OnRefresh()
        {
            base.OnRefresh();
            uiBehaviour.m_LabelGold.SetText(PlayerRole.singleton.Gold.ToString());
            uiBehaviour.m_CheckBox_Sound.bChecked = AudioManager.singleton.IsMuted;
        }

        /// <summary>
        /// Shared by the home button; like the back key, it refuses to leave while the gift
        /// disappear animation is running.
        /// </summary>
        void BackHome()
        {
            if (m_bShowingGiftDispear)
            {
                return;
            }
            
            SetVisible(false);
            DlgStepLimitLevel.singleton.SetVisible(false);
            DlgLogin.singleton.SetVisible(true);
        }
        

        /// <summary>
        /// Wires the ten buttons and the sound checkbox to their handlers; the handlers below that
        /// are not listed here are not reached through this method.
        /// </summary>
        public override void RegisterEvent()
        {
            uiBehaviour.m_ButtonHome.RegisterClickEventHandler(OnButtonHomeClick);
            uiBehaviour.m_CheckBox_Sound.RegisterOnCheckEventHandler(OnCheckboxSoundCheck);
            uiBehaviour.m_ButtonShare.RegisterClickEventHandler(OnButtonShareClick);
            uiBehaviour.m_ButtonMask.RegisterClickEventHandler(OnButtonMaskClick);
            uiBehaviour.m_ButtonStepLimitPlay.RegisterClickEventHandler(OnButtonStepLimitPlayClick);
            uiBehaviour.m_ButtonLevelInfoClose.RegisterClickEventHandler(OnButtonCloseClick);
            uiBehaviour.m_ButtonGift.RegisterClickEventHandler(OnButtonGiftClick);
            uiBehaviour.m_ButtonGetBonus.RegisterClickEventHandler(OnButtonGetBonusClick);
            uiBehaviour.m_ButtonBonusClose.RegisterClickEventHandler(OnButtonBonusCloseClick);
            uiBehaviour.m_Button_AddEnergy.RegisterClickEventHandler(OnButtonAddEnergyClick);
        }

        private bool OnButtonBonusCloseClick(IXUIButton iXUIButton)
        {
            // If the get-bonus button is still showing, the bonus has not been taken, so closing
            // the panel claims it; otherwise the panel flips back to the level info view and the
            // board preview is redrawn.
            if (uiBehaviour.m_ButtonGetBonus.CachedGameObject.activeInHierarchy)
            {
                GetBonus();
            }
            else
            {
                uiBehaviour.m_AnimationBonus.CachedGameObject.SetActive(false);
                uiBehaviour.m_AnimationMiddle.SetVisible(true);
                uiBehaviour.m_ItemGifts.SetVisible(false);
                SetPreviewScene();
            }
            return true;
        }

        private bool OnButtonGetBonusClick(IXUIButton iXUIButton)
        {
            GetBonus();
            return true;
        }

        /// <summary>
        /// Claims the current level's bonus and starts its fly-away animation; the flag check makes
        /// repeat taps during the animation a no-op.
        /// </summary>
        void GetBonus()
        {
            if (m_bShowingGiftDispear)
            {
                return;
            }

            m_bShowingGiftDispear = true;
            uiBehaviour.m_AnimationMiddle.SetVisible(false);
            // GetCurrentLevelBonus is called before the items animate, so the bonus is granted
            // even if the animation is cut short.
            GameModeStepLimit.Singleton.GetCurrentLevelBonus();

            uiBehaviour.m_AnimationBonus.SetVisible(false);
            // Clearing NeedOpenGift on the level dialog marks the gift as opened there as well.
            DlgStepLimitLevel.singleton.NeedOpenGift = false;
            // Only active items are moved, each tweened 150 units up from where
            // SetCurrentLevelBonusNumber placed it over 0.2 seconds, so hidden bonus types stay
            // still.
            for (int i = 0; i < m_listGameObjectBonus.Count; i++)
            {
                if (!m_listGameObjectBonus[i].gameObject.activeInHierarchy)
                {
                    continue;
                }
                Vector3 lastPos = m_listGameObjectBonus[i].transform.localPosition;
                UIManager.singleton.BeginTweenPosition(m_listGameObjectBonus[i], 0.2f,
                    new Vector3(lastPos.x, lastPos.y + 150, lastPos.z));
            }

            // The coroutine is run on the game entry object rather than on this dialog, so its
            // timed steps follow the game entry object's lifetime.
            UnityGameEntry.Instance.StartCoroutine(ShowGiftDisappear());
        }

        /// <summary>
        /// Timeline after GetBonus: wait 0.2s for the upward tween, shrink each active item to zero
        /// over 0.2s, wait 0.25s, then release the flag, update level progress and hide the mask;
        /// after 0.1s more, hide the gift container and restore every item's scale to one so the
        /// next display is not zero-sized.
        /// </summary>
        IEnumerator ShowGiftDisappear()
        {
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < m_listGameObjectBonus.Count; i++)
            {
                if (!m_listGameObjectBonus[i].gameObject.activeInHierarchy)
                {
                    continue;
                }

                UIManager.singleton.BeginTweenScale(m_listGameObjectBonus[i], 0.2f, Vector3.zero);
            }
            yield return new WaitForSeconds(0.25f);
            m_bShowingGiftDispear = false;
            // The level dialog's progress is refreshed to NextLevel only after the animation, when
            // the claim has already been made in GetBonus.
            DlgStepLimitLevel.singleton.SetLevelProgress(GameModeStepLimit.Singleton.NextLevel);
            uiBehaviour.m_ButtonMask.SetVisible(false);
            
            yield return new WaitForSeconds(0.1f);
            uiBehaviour.m_ItemGifts.SetVisible(false);
            for (int i = 0; i < m_listGameObjectBonus.Count; i++)
            {
                m_listGameObjectBonus[i].transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Reads the bonus counts for the current level, shows one item per non-zero count with an
        /// "x" count label, lays out the visible items, and reports through isBonusEmpty whether
        /// all three counts are zero.
        /// </summary>
        private void SetCurrentLevelBonusNumber(out bool isBonusEmpty)
        {
            Dictionary<int, int> dic = GameModeStepLimit.Singleton.GetCurrentLevelBonusNumber();
            
            int changeColorNumber = 0;
            // Bonus entries are looked up by fixed keys 101, 102 and 103; a missing key counts as
            // zero, so that item is hidden.
            int changeColorSpecialID = 101;
            if (dic.ContainsKey(changeColorSpecialID))
            {
                changeColorNumber = dic[changeColorSpecialID];
            }

            int clearOneNumber = 0;
            int clearOneSpecialID = 102;
            if (dic.ContainsKey(clearOneSpecialID))
            {
                clearOneNumber = dic[clearOneSpecialID];
            }

            int switchPositionNumber = 0;
            int switchPositionSpecialID = 103;
            if (dic.ContainsKey(switchPositionSpecialID))
            {
                switchPositionNumber = dic[switchPositionSpecialID];   
            }
            
            // Counts how many of the three items are shown (0 to 3); this picks the layout case
            // below.
            int haveItemNumber = 0;
            if (changeColorNumber == 0)
            {
                uiBehaviour.m_ItemChangeColor.SetVisible(false);
            }
            else
            {
                haveItemNumber++;
                uiBehaviour.m_ItemChangeColor.SetVisible(true);
                uiBehaviour.m_LabelChangeColorNumber.SetText("x" + changeColorNumber.ToString());
            }

            if(clearOneNumber == 0)
            {
                uiBehaviour.m_ItemClearOne.SetVisible(false);
            }
            else
            {
                haveItemNumber++;
                uiBehaviour.m_ItemClearOne.SetVisible(true);
                uiBehaviour.m_LabelClearOneNumber.SetText("x" + clearOneNumber.ToString());
            }

            if( switchPositionNumber== 0)
            {
                uiBehaviour.m_ItemSwichPosition.SetVisible(false);
            }
            else
            {
                haveItemNumber++;
                uiBehaviour.m_ItemSwichPosition.SetVisible(true);
                uiBehaviour.m_LabelSwitchPositionNumber.SetText("x" + switchPositionNumber.ToString());
            }

            // The list is refilled from every child of the gift container, active or not, so its
            // indices match child order.
            if (m_listGameObjectBonus != null)
                m_listGameObjectBonus.Clear();
            for (int i = 0; i < uiBehaviour.m_ItemGifts.CachedTransform.childCount; i++)
            {
                m_listGameObjectBonus.Add(uiBehaviour.m_ItemGifts.CachedTransform.GetChild(i).gameObject);
            }
            for (int i = 0; i < m_listGameObjectBonus.Count; i++)
            {
                // activeSelf is read after the SetVisible calls above, so only items just switched
                // on get their scale reset and a position; with no items shown, no position is
                // changed.
                if (m_listGameObjectBonus[i].activeSelf)
                {
                    m_listGameObjectBonus[i].transform.localScale = Vector3.one;
                    switch (haveItemNumber)
                    {
                        case 1:
                            m_listGameObjectBonus[i].transform.localPosition = Vector3.zero;
                            break;
                        case 2:
                            // With two items, the first active one goes to x=-100 and the other to
                            // x=100. E.g. children 1 and 2 active: child 1 is i==1 with child 0
                            // inactive, so -100; child 2 goes to 100. With children 0 and 2, child
                            // 0 is -100 and child 2 is 100.
                            if (i == 0 || (i == 1 && !m_listGameObjectBonus[0].activeSelf))
                            {
                                m_listGameObjectBonus[i].transform.localPosition = new Vector3(-100, 0, 0);
                            }
                            else
                            {
                                m_listGameObjectBonus[i].transform.localPosition = new Vector3(100, 0, 0);
                            }
                            break;
                        case 3:
                            // With three items shown, x = 160*i - 160 spaces them by child index:
                            // i=0 at -160, i=1 at 0, i=2 at 160.
                            m_listGameObjectBonus[i].transform.localPosition = new Vector3(160 * i - 160, 0, 0);
                            break;
                    }

                }

            }

            // True only when all three counts are zero; LoadLevelInfo hides the gift button in
            // that case.
            isBonusEmpty = (changeColorNumber == 0
                && clearOneNumber == 0
                && switchPositionNumber == 0);
        }

        private bool OnButtonGiftClick(IXUIButton iXUIButton)
        {
            ShowGiftList();
            return true;
        }

        /// <summary>
        /// Switches the middle area from level info to the gift list and decides between the
        /// get-bonus button and a tip text from the saved claim state.
        /// </summary>
        public void ShowGiftList()
        {
            uiBehaviour.m_AnimationBonus.CachedGameObject.SetActive(true);
            uiBehaviour.m_AnimationMiddle.SetVisible(false);

            uiBehaviour.m_ItemGifts.SetVisible(true);
            // The key is built from the level number, e.g. level 4 reads "Level4HaveGottenBonus".
            // A missing key defaults to 1, which is treated as already claimed, so the button
            // shows only when the stored value is something other than 1.
            if (PlayerPrefs.GetInt("Level"
                + GameModeStepLimit.Singleton.CurrentLevel.ToString()
                + "HaveGottenBonus", 1) == 1)
            {
                uiBehaviour.m_ButtonGetBonus.SetVisible(false);
                // When the claim state is 1, a current level at or past NextLevel shows the
                // "HaveNoPass" text; a lower level shows "HaveGottenGift".
                if (GameModeStepLimit.Singleton.CurrentLevel >= GameModeStepLimit.Singleton.NextLevel)
                {
                    uiBehaviour.m_LabelGetBonusTips.SetVisible(true);
                    uiBehaviour.m_LabelGetBonusTips.SetText(MultiLanguageMgr.GetText("HaveNoPass"));
                }
                else
                {
                    uiBehaviour.m_LabelGetBonusTips.SetVisible(true);
                    uiBehaviour.m_LabelGetBonusTips.SetText(MultiLanguageMgr.GetText("HaveGottenGift"));
                }
            }
            else
            {
                uiBehaviour.m_ButtonGetBonus.SetVisible(true);
                uiBehaviour.m_LabelGetBonusTips.SetVisible(false);
            }
        }

        /// <summary>
        /// Closing the level info hides the middle panel and the mask together by deactivating
        /// their GameObjects directly.
        /// </summary>
        private bool OnButtonCloseClick(IXUIButton iXUIButton)
        {
            uiBehaviour.m_AnimationMiddle.CachedGameObject.SetActive(false);
            uiBehaviour.m_ButtonMask.CachedGameObject.SetActive(false);
            return false;
        }

        private bool OnButtonStepLimitPlayClick(IXUIButton iXUIButton)
        {
            GameModeStepLimit.Singleton.PlayLoadedLevel();
            return true;
        }

        private bool OnButtonHomeClick(IXUIButton iXUIButton)
        {
            BackHome();
            return true;
        }

        /// <summary>
        /// The mask acts as tap-outside: an unclaimed bonus is claimed first, taps during the
        /// disappear animation are swallowed, and otherwise every overlay panel is closed.
        /// </summary>
        private bool OnButtonMaskClick(IXUIButton iXUIButton)
        {
            if (uiBehaviour.m_ButtonGetBonus.CachedGameObject.activeInHierarchy)
            {
                GetBonus();
                return true;
            }

            if (m_bShowingGiftDispear)
            {
                return true;
            }

            if (m_bBottomUp)
            {
                // If the bottom area is marked up, it is played down with the BottomDown clip;
                // without an Animation component the handler returns early and leaves the panels
                // open.
                Animation animation = uiBehaviour.m_AnimationBottom.CachedGameObject.GetComponent<Animation>();
                if (animation == null)
                {
                    return false;
                }
                animation.Play("BottomDown");
                m_bBottomUp = false;
            }
            // With false, this hides the mask only when the middle panel's own active flag is off;
            // the mask is then deactivated anyway a few lines below.
            SetBottomButtonVisible(false);
            uiBehaviour.m_AnimationBonus.SetVisible(false);
            uiBehaviour.m_AnimationMiddle.SetVisible(false);
            uiBehaviour.m_ItemGifts.SetVisible(false);
            uiBehaviour.m_ButtonMask.CachedGameObject.SetActive(false);

            return true;
        }

        /// <summary>
        /// Toggles the mask only while the middle panel is inactive by its own flag, so the mask is
        /// left as it is while level info is up.
        /// </summary>
        void SetBottomButtonVisible(bool bVisible)
        {
            if (!uiBehaviour.m_AnimationMiddle.CachedGameObject.activeSelf)
            {
                uiBehaviour.m_ButtonMask.CachedGameObject.SetActive(bVisible);
            }
        }

        public override void SetVisible(bool bIsVisible)
        {
            base.SetVisible(bIsVisible);
            // Every show starts from the plain start screen: level info, bonus panel, mask and
            // gift items are hidden, and LoadLevelInfo or ShowLoadedLevelInfo must be called to
            // open them again.
            if (bIsVisible)
            {
                uiBehaviour.m_AnimationMiddle.SetVisible(false);
                uiBehaviour.m_AnimationBonus.SetVisible(false);
                uiBehaviour.m_ButtonMask.SetVisible(false);
                uiBehaviour.m_ItemGifts.SetVisible(false);
            }
        }

        private bool OnButtonAddEnergyClick(IXUIButton uibutton)
        {
            DlgBuyEnergy.singleton.SetVisible(true);
            return true;
        }

        /// <summary>
        /// Only activates the middle panel; its content comes from an earlier LoadLevelInfo call.
        /// </summary>
        public void ShowLoadedLevelInfo()
        {
            uiBehaviour.m_AnimationMiddle.CachedGameObject.SetActive(true);
        }

        int m_nLevelNumber = 0;
        /// <summary>
        /// Fills the level info panel for nLevelNumber: title, play label, target, score progress
        /// bar and marker, board preview and bonus items. Levels beyond NextLevel are ignored after
        /// m_nLevelNumber is stored, leaving the panel as it was.
        /// </summary>
        public void LoadLevelInfo(int nLevelNumber)
        {
            m_nLevelNumber = nLevelNumber;
            if (m_nLevelNumber > GameModeStepLimit.Singleton.NextLevel)
            {
                return;
            }
            uiBehaviour.m_LabelLevelNum.SetText(MultiLanguageMgr.GetText("Level") + " "+ m_nLevelNumber.ToString());
            // The finished state is read from a "<level>IsOver" key that defaults to 1; only a
            // stored 0 selects text 1029, every other value selects 1028.
            if (PlayerPrefs.GetInt(nLevelNumber.ToString() + "IsOver", 1) == 0)
            {
                uiBehaviour.m_LabelPlay.SetText(MultiLanguageMgr.GetText(1029));
            }
            else
            {
                uiBehaviour.m_LabelPlay.SetText(MultiLanguageMgr.GetText(1028));
            }
            int iCurrentScore = GameSaveMgr.Singleton.Score;
            int iNeedScore = GameModeStepLimit.Singleton.CurrentLevelNeedScore;
            int iOriginScore = 0;
            // The bar starts at the previous level's target, so level 1 starts from 0 and level 5
            // starts from level 4's Target.
            if (nLevelNumber >= 2)
            {
                iOriginScore = Game.DataSteplimitlevelManager.Instance.GetDataByLevel(nLevelNumber - 1).Target;
            }
            // Current score is capped at the target, so the progress value never goes above 1.
            if (iCurrentScore > iNeedScore)
            {
                iCurrentScore = iNeedScore;
            }
            uiBehaviour.m_LabelTargetNum.SetText("[FFDC66]"+ MultiLanguageMgr.GetText(1021)+"[-] " + GameModeStepLimit.Singleton.CurrentLevelNeedScore.ToString());
            uiBehaviour.m_LabelProgressTarget.SetText(iNeedScore.ToString());
            uiBehaviour.m_LabelProgressOrign.SetText(iOriginScore.ToString());
            // Progress is the share of the span from the origin score to the target. E.g. origin
            // 1000, target 3000, current 2000 gives (2000-1000)/(3000-1000) = 0.5.
            float fProgress = (iCurrentScore-iOriginScore) * 1.0f / (iNeedScore-iOriginScore) ;
            uiBehaviour.m_ProgressScore.Value = fProgress;
            // The bar sprite is hidden near either end, below 0.03 or above 0.97 of the span.
            uiBehaviour.m_SpriteBar.SetVisible(fProgress>0.03f && fProgress<0.97f);
            uiBehaviour.m_Chessboard.SetVisible(true);

            SetPreviewScene();

            uiBehaviour.m_ButtonMask.CachedGameObject.SetActive(true);
            Vector3 v3CurrentItemPos = uiBehaviour.m_ItemCurrent.CachedTransform.localPosition;
            // The current-score marker is placed on a 400-unit track centred at 0: progress 0 puts
            // it at x=-200, 0.5 at x=0, and 1 at x=200.
            float fItemX = 400 * fProgress - 200;
            uiBehaviour.m_ItemCurrent.CachedTransform.localPosition =
                new Vector3(fItemX, v3CurrentItemPos.y, v3CurrentItemPos.z);
            uiBehaviour.m_LabelProgressCurrent.SetText(iCurrentScore.ToString());

            uiBehaviour.m_AnimationBonus.CachedGameObject.SetActive(false);

            // The out parameter always overwrites this initial value; the gift button shows only
            // when at least one bonus count is non-zero.
            bool bBonus = true;
            SetCurrentLevelBonusNumber(out bBonus);

            uiBehaviour.m_ButtonGift.SetVisible(!bBonus);
        }

        private bool OnButtonShareClick(IXUIButton uiObject)
        {
			PluginToolWrapper.singleton.ShowSharePlatformList(true);
            PluginToolWrapper.singleton.UmengEvent("ClickShare");
			PluginToolWrapper.singleton.EventStream_ButtonClicked("click_share",""); 
            return true;
        }

        private bool OnButtonAppraiseClick(IXUIButton uiObject)
        {
            PluginToolWrapper.singleton.AppraiseInStore();
            // The rating event is sent in addition to opening the store page only on the player's
            // first day.
            if(UserOptions.Singleton.IsFirstDay)
            {
                PluginToolWrapper.singleton.UmengEvent("NewUserRate");
            }
            return true;
        }

        private bool OnButtonBattleClick(IXUIButton uiObject)
        {
            // With no network the battle mode is not started and an alert is shown instead.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                DlgAlert.singleton.Show("Please Check network!");
                return true;
            }
            Debug.Log(Application.internetReachability.ToString());
            GameLogicManager.singleton.StartMode(EnumGameModeType.Battle);
            return true;
        }
			

        private bool OnButtonClassicClick(IXUIButton uiObject)
        {
            if (m_bOnEnterGame)
                return true;
            
            // The analytics calls below record first-play and round timers; the "first round" ones
            // fire only for a first game start, the "new user" ones only on the first day.
            PluginToolWrapper.singleton.LogBehaviour((int)EnumGameModeType.Classic, "");
            //打点
            //游戏内点击经典模式按钮
            if (UserOptions.Singleton.IsFirstStartGame)//真正的新手
            {
                //第一局时间，从menu点击classic游戏开始第一轮 
                PluginToolWrapper.singleton.UmengEvent("FirstClickPlay");//第一次点击经典模式按钮
                PluginToolWrapper.singleton.UmengEventBegin("FirstRoundTime");//第一局时间
                PluginToolWrapper.singleton.EventStream_Level_started((int)EnumGameModeType.Classic, "firstroundtime");
                
                PluginToolWrapper.singleton.UmengEvent("PlayClassic");                
                PluginToolWrapper.singleton.EventStream_Level_played((int)EnumGameModeType.Classic, "firstclickplay");//第一次开始游戏

                if (UserOptions.Singleton.IsFirstDay)//新手第一天
                {
                    PluginToolWrapper.singleton.UmengEvent("NewUserPlayClassic");//新用户第一天点击游戏开始按钮
                    PluginToolWrapper.singleton.EventStream_Level_played((int)EnumGameModeType.Classic, "newuserplayclassic");
                }
            }

            //开始第一轮游戏
            PluginToolWrapper.singleton.UmengEventBegin("RoundTime");//游戏平均的轮次时间
            PluginToolWrapper.singleton.EventStream_Level_started((int)EnumGameModeType.Classic, "roundtime");

            if (UserOptions.Singleton.IsFirstDay)//新手第一天
            {
                PluginToolWrapper.singleton.UmengEventBegin("NewUserRoundTime");//新用户游戏的平均轮次时间
                PluginToolWrapper.singleton.EventStream_Level_started((int)EnumGameModeType.Classic, "newuserroundtime");
            }           

            // Both flags are reset before the delayed entry so the new round starts without a
            // new-record or game-over state.
            UserOptions.Singleton.NewRecored = false;
            UserOptions.Singleton.IsLastGameOver = false;
            // An unfinished tutorial sends the Classic button into the Tutorial mode instead.
            if (TutorialManager.singleton.IsTutorialFinished)
                UnityGameEntry.Instance.StartCoroutine(DelayEnterGame(EnumGameModeType.Classic));
            else
            {
                UnityGameEntry.Instance.StartCoroutine(DelayEnterGame(EnumGameModeType.Tutorial));
            }
            return true;

        }

        private bool OnButtonTimeLimitClick(IXUIButton uiObject)
        {
            GameLogicManager.singleton.StartMode(EnumGameModeType.TimeLimit);
			return true;
        }

        private bool OnCheckboxSoundCheck(IXUICheckBox uiCheckbox)
        {
            AudioManager.singleton.IsMuted = uiCheckbox.bChecked;
            return true;
        }

        /// <summary>
        /// Waits for the dialog to be prepared, then holds 0.48 seconds before starting the mode;
        /// m_bOnEnterGame is true only during that hold.
        /// </summary>
        private IEnumerator DelayEnterGame(EnumGameModeType type)
        {
            // This is an if, not a loop, so an unprepared dialog delays entry by exactly one frame
            // and then continues regardless.
            if (!Prepared)
            {
                yield return null;
            }
            m_bOnEnterGame = true;
            yield return new WaitForSeconds(0.48f);
            GameLogicManager.singleton.StartMode(type);
            m_bOnEnterGame = false;
        }

        /// <summary>
        /// m_bBottomUp decides whether the mask plays BottomDown; m_bShowingGiftDispear is set by
        /// GetBonus and cleared by ShowGiftDisappear, and blocks home, back, mask and repeat claims
        /// in between.
        /// </summary>
        bool m_bBottomUp = false;
        bool m_bShowingGiftDispear = false;    
        
        /// <summary>
        /// 设置绘制预览列表
        /// </summary>
        public void SetPreviewScene()
        {
            // All board cells are hidden first, so only cells named in the saved step-limit data
            // end up visible.
            for (int i = 0; i < uiBehaviour.m_AllItemJelly.CachedTransform.childCount; i++)
            {
                Transform tf = uiBehaviour.m_AllItemJelly.CachedTransform.GetChild(i);
                tf.gameObject.SetActive(false);
            }

            List<GameSaveMgr.NodeInfo> lists = GameSaveMgr.Singleton.ListStepLimitData;
            for (int i = 0; i < lists.Count; i++)
            {
                // Cells are addressed by (x_, u_) and mapped to a child index; out-of-range
                // indices are skipped, and the check idx+1 > childCount is the same as idx >=
                // childCount.
                int tfSiblingIndex = GetSiblingIndex(lists[i].x_, lists[i].u_);
                if(tfSiblingIndex < 0 || tfSiblingIndex+1 > uiBehaviour.m_AllItemJelly.CachedTransform.childCount)
                {
                    continue;
                }
                Transform tf = uiBehaviour.m_AllItemJelly.CachedTransform.GetChild(tfSiblingIndex);
                if (tf == null)
                {
                    continue;
                }
                
                IXUIListItem liGameObject = tf.GetComponent<IXUIListItem>();
                if(liGameObject == null)
                {
                    continue;
                }
                tf.gameObject.SetActive( true);
                
                IXUISprite itemJellySprite =(IXUISprite) liGameObject.GetUIObject("SpriteJelly");
                IXUISprite itemEyeSprite = (IXUISprite)liGameObject.GetUIObject("SpriteEye");

                // Children 2, 3 and 4 of each cell are three markers that are switched on and off
                // to show the bomblet type and direction.
                GameObject player1 = tf.GetChild(2).gameObject;
                GameObject player2 = tf.GetChild(3).gameObject;
                GameObject player3 = tf.GetChild(4).gameObject;

                // The jelly sprite name is the fixed prefix plus the cell's level; the eye sprite
                // name is "eye" plus the bomblet type's integer value.
                itemJellySprite.SetSprite("guodong" + lists[i].level_);
                if (lists[i].bombType_ > 0)
                {
                    itemEyeSprite.SetVisible(true);
                    itemEyeSprite.SetSprite("eye" + (int)lists[i].bombType_);

                    // A small bomblet shows one marker for its direction (0 degrees marker 1, 60
                    // marker 2, 120 marker 3); a middle bomblet shows the other two; a big one
                    // shows all three; an unknown direction shows none.
                    if (lists[i].bombType_ == EnumBombletType.eBombletType_Small)
                    {
                        if (lists[i].bombDir_ == EnumBombletDir.eBombletDir_Angle0)
                        {
                            player1.SetActive(true);
                            player2.SetActive(false);
                            player3.SetActive(false);
                        }
                        else if (lists[i].bombDir_ == EnumBombletDir.eBombletDir_Angle60)
                        {
                            player1.SetActive(false);
                            player2.SetActive(true);
                            player3.SetActive(false);
                        }
                        else if (lists[i].bombDir_ == EnumBombletDir.eBombletDir_Angle120)
                        {
                            player1.SetActive(false);
                            player2.SetActive(false);
                            player3.SetActive(true);
                        }
                        else
                        {
                            player1.SetActive(false);
                            player2.SetActive(false);
                            player3.SetActive(false);
                        }
                    }
                    else if (lists[i].bombType_ == EnumBombletType.eBombletType_Middle)
                    {
                        if (lists[i].bombDir_ == EnumBombletDir.eBombletDir_Angle0)
                        {
                            player1.SetActive(false);
                            player2.SetActive(true);
                            player3.SetActive(true);
                        }
                        else if (lists[i].bombDir_ == EnumBombletDir.eBombletDir_Angle60)
                        {
                            player1.SetActive(true);
                            player2.SetActive(false);
                            player3.SetActive(true);
                        }
                        else if (lists[i].bombDir_ == EnumBombletDir.eBombletDir_Angle120)
                        {
                            player1.SetActive(true);
                            player2.SetActive(true);
                            player3.SetActive(false);
                        }
                        else
                        {
                            player1.SetActive(false);
                            player2.SetActive(false);
                            player3.SetActive(false);
                        }
                    }
                    else if (lists[i].bombType_ == EnumBombletType.eBombletTyp_Big)
                    {
                        // A non-zero bomblet type other than small, middle or big shows the eye
                        // but leaves the three markers in whatever state the cell had before.
                        player1.SetActive(true);
                        player2.SetActive(true);
                        player3.SetActive(true);
                    }
                }
                else
                {
                    itemEyeSprite.SetVisible(false);
                    player1.SetActive(false);
                    player2.SetActive(false);
                    player3.SetActive(false);
                }
            }
            
        }
        /// <summary>
        /// Maps a cell coordinate to a child index by treating rows u=-3..3 as stored back to back
        /// with starting offsets 0, 5, 11, 18, 25, 31, 36; e.g. x=2, u=0 gives 20. Any other u
        /// returns 0, which points at the first child and so passes the range check in
        /// SetPreviewScene.
        /// </summary>
        int GetSiblingIndex(int x,int u)
        {
            if(u == -3)
            {
                return x;
            }
            else if( u == -2)
            {
                return x + 5;
            }
            else if(u == -1)
            {
                return x + 11;
            }
            else if(u == 0)
            {
                return x + 18;
            }
            else if(u == 1)
            {
                return x + 25;
            }
            else if (u == 2)
            {
                return x + 31;
            }
            else if (u == 3)
            {
                return x + 36;
            }
            return 0;
        }
    }
}
