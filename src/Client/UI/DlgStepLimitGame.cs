/*
 * Runs the step-limited game screen's status bar: remaining steps, score with a progress bar,
 * gold, level and target labels, reward gift buttons, the start-of-level animation and the pause
 * button. OnShow reads the current level from GameModeStepLimit, takes the previous level's target
 * as the progress origin, places the gift buttons on that scale and refreshes every label. It then
 * starts a coroutine that counts the step label up to the current remaining steps. After that
 * count-up finishes, RefreshStep starts a scale pulse on each refresh while 5 or fewer steps
 * remain. Coroutines run on UnityGameEntry's instance, except TweenStartLevel, which
 * PlayStartLevelAnimation starts on demand.
 */
using System.Collections;
using Client.Common;
using Client.Data;
using Client.GameMain;
using Client.Logic;
using Client.Logic.GameMode;
using Client.Scene;
using UnityAssetEx;
using Common;
using Client.UI.UICommon;
using norroliaClient;
using norroliaClient.Platform;
using UnityEngine;

namespace Client.UI
{

    public class DlgStepLimitGame : DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>
    {
        public override string fileName
        {
            get { return "DlgStepLimitGame"; }
        }

        public override int layer
        {
            get { return 0; }
        }


        const float REWARD_LOCATION_RANGE = 279f; //当前关的分数坐标的分界线  -139.5 ~ 139.5
        

        /// <summary>
        /// Score read by the latest RefreshScore; it is compared with the score label's text to
        /// decide whether to play the score animation.
        /// </summary>
        uint m_uTmpScore = 0;
        
        /// <summary>
        /// Lower end of both the progress bar and the gift-button scale. It holds the previous
        /// level's Target, or 0 on level 1, so a level's bar measures only the points gained past
        /// the previous target.
        /// </summary>
        int m_nOrignScore = 0;
        int m_nTargetScore = 0;

        /// <summary>
        /// Base scale of the step label. Every tween multiplies from it and ends by restoring it.
        /// </summary>
        Vector3 m_orignLabelStepScale = Vector3.zero;
        int m_nCurrentLevel = 0;

        bool m_bInitialized = false;

        /// <summary>
        /// Stays false until TweenStep finishes, so RefreshStep starts no warning pulse while the
        /// count-up is still running.
        /// </summary>
        bool m_bHaveTweenedStep = false;

        protected override void OnShow()
        {
            base.OnShow();

            // The scale is captured only on the first show. Later shows reuse it, so every tween
            // starts from the same base.
            if (!m_bInitialized)
            {
                m_orignLabelStepScale = uiBehaviour.m_Label_StepCount.CachedTransform.localScale;
                m_bInitialized = true;
            }
            m_nCurrentLevel = GameModeStepLimit.Singleton.CurrentLevel;
            m_nTargetScore = GameModeStepLimit.Singleton.CurrentLevelNeedScore;
            // Example: on level 3 the origin is level 2's Target. Level 1 has no previous level
            // and starts from 0.
            if (m_nCurrentLevel >= 2)
            {
                m_nOrignScore = Game.DataSteplimitlevelManager.Instance.GetDataByLevel(m_nCurrentLevel - 1).Target;
            }
            else
            {
                m_nOrignScore = 0;
            }
            SetRewardLocation();
            uiBehaviour.m_LabelLevelNum.SetText("[FFDC66]" + MultiLanguageMgr.GetText("Level") + " [-] " + m_nCurrentLevel.ToString());
            uiBehaviour.m_LabelTargetNum.SetText("[FFDC66]" + MultiLanguageMgr.GetText(1021) + " [-] " + m_nTargetScore.ToString());
            ForceRefresh();

            // The flag is kept in PlayerPrefs, so tutorial step three is triggered only on the
            // first show across sessions.
            if (PlayerPrefs.GetInt("IsFirstShowStepLimitGame",0) == 0)
            {
                PlayerPrefs.SetInt("IsFirstShowStepLimitGame",1);
                TutorialManager.singleton.SetStepLimitTutorialStepThree();
            }

            m_bHaveTweenedStep = false;
            m_bCanPause = true;

            uiBehaviour.m_SpriteGo.SetVisible(false);
            uiBehaviour.m_SpriteJelly.SetVisible(false);
            uiBehaviour.m_Label_StepCount.SetText(GameSaveMgr.Singleton.RemainStepCount.ToString());
            // Counts the label up from the saved remaining steps to the game mode's remaining
            // steps, at 0.02 s per value. Example: from 20 to 25 takes 6 ticks, about 0.12 s.
            UnityGameEntry.Instance.StartCoroutine(TweenStep(GameSaveMgr.Singleton.RemainStepCount, GameModeStepLimit.Singleton.RemainStepCount));
            BuyStepCount = 0;
        }

        public void ForceRefresh()
        {
            OnRefresh();
        }

        protected override void OnRefresh()
        {
            base.OnRefresh();
            RefreshGold();
            RefreshScore();
            RefreshStep();
        }

        public void RefreshStep()
        {
            // While the level-finish state is active, the label is left alone so the final count
            // stays shown, and no warning pulse starts.
            if (GameStateManager.singleton.EGameState != EnumGameState.GameLevelFinish)
            {
                uiBehaviour.m_Label_StepCount.SetText(GameModeStepLimit.Singleton.RemainStepCount.ToString());
            }
            // Once the count-up is done, every refresh that finds 5 or fewer steps starts another
            // pulse. Example: refreshes at 5, 4 and 3 start three pulses.
            if (m_bHaveTweenedStep && GameStateManager.singleton.EGameState != EnumGameState.GameLevelFinish)
            {
                int nValue = GameModeStepLimit.Singleton.RemainStepCount;
                uiBehaviour.m_Label_StepCount.SetText(nValue.ToString());
                if (nValue <= 5)
                {
                   UnityGameEntry.Instance.StartCoroutine(TweenTheLastFiveStep());
                }
            }
        }


        public void RefreshScore()
        {
            m_uTmpScore = PlayerRole.singleton.Score;
            string strTextOnLabel = uiBehaviour.m_Label_Score.GetText();
            string strTmpScore = m_uTmpScore.ToString();
            // The score animation plays only when the new score differs from the text already
            // shown, so refreshes with an unchanged score don't replay it.
            if (!strTmpScore.Equals(strTextOnLabel))
            {
                UnityEngine.Animation anim = uiBehaviour.m_Label_Score.CachedGameObject.GetComponent<Animation>();
                anim.Play("ScoreTweet");
            }
            uiBehaviour.m_Label_Score.SetText(strTmpScore);
            // Fill equals (score − origin) / (target − origin). Example: origin 1000, target 3000,
            // score 1500 gives 500/2000 = 0.25. When the score is below the origin or the range is
            // not positive, the bar keeps its previous value.
            if (GameModeStepLimit.Singleton.CurrentLevelNeedScore - m_nOrignScore > 0 && ((long)m_uTmpScore) - m_nOrignScore >= 0)
            {
                uiBehaviour.m_ProgressScore.Value = (float)(((long)m_uTmpScore) - m_nOrignScore) / (float)(GameModeStepLimit.Singleton.CurrentLevelNeedScore - m_nOrignScore);
            }


        }

        public void RefreshGold()
        {
            uiBehaviour.m_Label_Gold.SetText(PlayerRole.singleton.Gold.ToString());
        }

        IEnumerator TweenStep(int beginStep, int endStep)
        {
            uiBehaviour.m_Label_StepCount.CachedTransform.localScale = m_orignLabelStepScale;
            // When beginStep is greater than endStep, the loop does not run and only the final
            // SetText applies.
            for (int i = beginStep; i <= endStep; ++ i)
            {
                yield return new WaitForSeconds(0.02f);
                uiBehaviour.m_Label_StepCount.SetText(i.ToString());
            }
            uiBehaviour.m_Label_StepCount.SetText(endStep.ToString());
            m_bHaveTweenedStep = true;
            uiBehaviour.m_Label_StepCount.CachedTransform.localScale = m_orignLabelStepScale;
        }

        IEnumerator TweenTheLastFiveStep()
        {
            // Scale rises from 1.00 to 1.45 times the base in ten 0.01 s steps and holds for 0.1
            // s. It then falls from 1.50 to 1.05 times the base and snaps back to the base.
            for (int i = 0; i < 10; i++)
            {
                uiBehaviour.m_Label_StepCount.CachedTransform.localScale = m_orignLabelStepScale * (1 + (i * 0.05f));
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.1f);
            for (int i = 0; i < 10; i++)
            {
                uiBehaviour.m_Label_StepCount.CachedTransform.localScale = m_orignLabelStepScale * (1.5f - (i * 0.05f));
                yield return new WaitForSeconds(0.01f);
            }
            uiBehaviour.m_Label_StepCount.CachedTransform.localScale = m_orignLabelStepScale;
        }

        public void PlayStartLevelAnimation()
        {
            UnityGameEntry.Instance.StartCoroutine(TweenStartLevel());
        }

        /// <summary>
        /// Timeline: the Go and Jelly sprites are hidden, then after 0.1 s the start item and Jelly
        /// appear. Go appears at 0.8 s and the start effect plays at 0.9 s. The start item hides at
        /// 1.6 s, while Jelly and Go stay visible.
        /// </summary>
        IEnumerator TweenStartLevel()
        {
            uiBehaviour.m_SpriteGo.SetVisible(false);
            uiBehaviour.m_SpriteJelly.SetVisible(false);
            yield return new WaitForSeconds(0.1f);
            uiBehaviour.m_ItemStart.SetVisible(true);
            uiBehaviour.m_SpriteJelly.SetVisible(true);
            yield return new WaitForSeconds(0.7f);
            uiBehaviour.m_SpriteGo.SetVisible(true);
            yield return new WaitForSeconds(0.1f);
            EffectPoolManager.singleton.PlayEffect("start_effect", Vector3.zero, Vector3.zero);
            yield return new WaitForSeconds(0.7f);
            uiBehaviour.m_ItemStart.SetVisible(false);
        }


        void SetRewardLocation()
        {
            Game.DataSteplimitlevel tData = GameModeStepLimit.Singleton.DataSteplimitlevelCurrent;
            int nReward1 = tData.Reward1;
            int nReward2 = tData.Reward2;
            int nReward3 = tData.Reward3;

            // A range of zero or less would divide by zero or flip the scale, so all three gift
            // buttons then keep their previous position and visibility.
            if (m_nTargetScore - m_nOrignScore <= 0)
            {
                return;
            }

            if (nReward1 > 0)
            {
                // Example: origin 1000, target 3000, reward 2000 gives percent 0.5 and x = 0.5 ×
                // 279 − 139.5 = 0, the bar's centre. A reward at the target lands at +139.5.
                float nRewardPercent = (float)(nReward1 - m_nOrignScore) / (m_nTargetScore - m_nOrignScore);
                float nCenterDistance = nRewardPercent * REWARD_LOCATION_RANGE - (REWARD_LOCATION_RANGE/2);
                Vector3 tPos = uiBehaviour.m_ButtonGiftOne.CachedTransform.localPosition;
                uiBehaviour.m_ButtonGiftOne.CachedTransform.localPosition = new Vector3(nCenterDistance, tPos.y, tPos.z);
                uiBehaviour.m_ButtonGiftOne.CachedGameObject.SetActive(true);
            }
            else
            {
                // A reward value of zero or less hides that gift button.
                uiBehaviour.m_ButtonGiftOne.CachedGameObject.SetActive(false);
            }

            if (nReward2 > 0)
            {
                float nRewardPercent = (float)(nReward2 - m_nOrignScore) / (m_nTargetScore - m_nOrignScore);
                float nCenterDistance = nRewardPercent * REWARD_LOCATION_RANGE - (REWARD_LOCATION_RANGE / 2);
                Vector3 tPos = uiBehaviour.m_ButtonGiftTwo.CachedTransform.localPosition;
                uiBehaviour.m_ButtonGiftTwo.CachedTransform.localPosition = new Vector3(nCenterDistance, tPos.y, tPos.z);
                uiBehaviour.m_ButtonGiftTwo.CachedGameObject.SetActive(true);
            }
            else
            {
                uiBehaviour.m_ButtonGiftTwo.CachedGameObject.SetActive(false);
            }

            if (nReward3 > 0)
            {
                float nRewardPercent = (float)(nReward3 - m_nOrignScore) / (m_nTargetScore - m_nOrignScore);
                float nCenterDistance = nRewardPercent * REWARD_LOCATION_RANGE - (REWARD_LOCATION_RANGE / 2);
                Vector3 tPos = uiBehaviour.m_ButtonGiftThree.CachedTransform.localPosition;
                uiBehaviour.m_ButtonGiftThree.CachedTransform.localPosition = new Vector3(nCenterDistance, tPos.y, tPos.z);
                uiBehaviour.m_ButtonGiftThree.CachedGameObject.SetActive(true);
            }
            else
            {
                uiBehaviour.m_ButtonGiftThree.CachedGameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Reset to true on every OnShow. While it is false, the pause button does nothing.
        /// </summary>
        bool m_bCanPause = true;
        public bool CanPause
        {
            set { m_bCanPause = value; }
            get { return m_bCanPause; }
        }
        /// <summary>
        /// Reset to 0 on every OnShow.
        /// </summary>
        uint m_unBuyStepCount = 0;
        public uint BuyStepCount
        {
            get { return m_unBuyStepCount; }
            set { m_unBuyStepCount = value; }
        }

        public override void RegisterEvent()
        {
            uiBehaviour.m_Button_Pause.RegisterClickEventHandler(OnButtonPauseClick);
        }

        /// <summary>
        /// Returns false without opening the pause dialog when pausing is disabled. Otherwise it
        /// shows DlgPause and logs the behaviour event.
        /// </summary>
        bool OnButtonPauseClick(IXUIButton uiButton)
        {
            if (!m_bCanPause)
                return false;
            DlgPause.singleton.SetVisible(true);

            PluginToolWrapper.singleton.LogBehaviour(6, "");
            return true;
        }
    }

    
}
