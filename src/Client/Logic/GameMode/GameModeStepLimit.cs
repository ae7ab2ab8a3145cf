/*
 * Runs the step-limited level mode. Levels come from DataSteplimitlevelManager, and progress is
 * kept in PlayerPrefs: the next unlocked level, the current level, the last level stayed in, and a
 * per-level over flag. Init restores saved progress once, LoadLevelData selects a level and its
 * step budget, and PlayLoadedLevel starts it. Each move calls OnEachStepFinish and each finished
 * merge display calls OnMergeShowComplete; both use CheckGameOver to decide a win or a loss. Score
 * thresholds inside a level grant one-off random rewards through coroutines. A loss with free
 * space left offers to buy five steps for gold, and OnGameOver otherwise ends the run and switches
 * to the FreeTimeStepLimit state.
 */
using System.Collections.Generic;
using Client.Common;
using Client.Data;
using Client.GameMain;
using Client.Platform;
using Client.Scene;
using Client.UI;
using Client.UI.UICommon;
using Game;
using UnityEngine;
using Random = UnityEngine.Random;
using norroliaClient;
using norroliaClient.Audio;

namespace Client.Logic.GameMode
{
    class GameModeStepLimit : GameModeBase
    {
        private static GameModeStepLimit s_instance = null;

        public static GameModeStepLimit Singleton
        {
            get
            {
                if (null == s_instance)
                {
                    s_instance = new GameModeStepLimit();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Level row for m_nCurrentLevel, set in Init and LoadLevelData. Reward checks, step
        /// budgets and bonus parsing all read it, so it must be loaded before a level is played or
        /// restarted.
        /// </summary>
        private DataSteplimitlevel m_dataSteplimitlevelCurrent = null;

        private int m_nCurrentLevel = 0;
        public int CurrentLevel
        {
            get
            {
                return m_nCurrentLevel;
            }
        }

        private int m_nLastStayLevel = 0;
        public int LastStayLevel
        {
            get { return m_nLastStayLevel; }
        }

        /// <summary>
        /// Target score, set only in LoadLevelData. Until then it stays 0, which makes
        /// CheckFinishCurrentLevel true for any score.
        /// </summary>
        private int m_nCurrentLevelNeedScore = 0;

        /// <summary>
        /// Step budget for the current attempt. It is the level's Step plus the saved remaining
        /// steps (ResetCurrentLevel), or the saved RemainStepCount when an unfinished run is
        /// resumed.
        /// </summary>
        private int m_nCurrentLevelMaxStep = 0;

        /// <summary>
        /// Highest unlocked level. Lower levels count as finished, and LoadLevelData and
        /// PlayLoadedLevel refuse anything above it.
        /// </summary>
        private int m_nNextLevel = 1;
        public int NextLevel
        {
            get { return m_nNextLevel; }
        }

        /// <summary>
        /// Steps used in this attempt. BuyStep lowers it by five, and RemainStepCount and
        /// CheckGameOver compare it with m_nCurrentLevelMaxStep.
        /// </summary>
        private int m_nStepCount = 0;


        /// <summary>
        /// Highest reward tier already granted in this attempt. OnMergeShowComplete compares it
        /// with CheckRewardInLevel, so each animation plays only when the score passes a higher
        /// threshold.
        /// </summary>
        private int m_currentReward = 0;    //0 is invalid


        private bool m_bHaveMoved = false;
        public bool HaveMoved
        {
            get { return m_bHaveMoved; }
        }

        /// <summary>
        /// Guards Init, so PlayerPrefs are read only on the first call. Later calls only reset the
        /// step count.
        /// </summary>
        private bool m_bHaveInited = false;
        /// <summary>
        /// Written by CheckGameOver on every check made before the run is latched over. OnGameOver
        /// and OnMergeShowComplete read it to choose between win and loss.
        /// </summary>
        private bool m_bCurrentWin = false;

        public int CurrentLevelNeedScore
        {
            get { return m_nCurrentLevelNeedScore; }
        }

        public bool CurrentWin
        {
            get { return m_bCurrentWin; }
        }

        /// <summary>
        /// Latched once a win or loss has been handled, so the end is not processed twice. BuyStep
        /// and PlayLoadedLevel clear it.
        /// </summary>
        private bool m_bCurrentOver = false;
        /// <summary>
        /// Score after the previous step. OnEachStepFinish confirms a win only when a step leaves
        /// the score unchanged.
        /// </summary>
        private uint m_nLastStepScore = 0;

        public DataSteplimitlevel DataSteplimitlevelCurrent
        {
            get { return m_dataSteplimitlevelCurrent; }
        }

        /// <summary>
        /// Looked up anew on every access rather than cached.
        /// </summary>
        public DataSteplimitlevel DataSteplimitlevelNext
        {
            get
            {
                return DataSteplimitlevelManager.Instance.GetDataByLevel(m_nNextLevel);
            }
        }

        public int CurrentReward
        {
            get { return m_currentReward; }
        }

        public int RemainStepCount
        {
            get {
                // Clamped at zero. For example, a budget of 20 with 23 steps used reports 0, not
                // -3.
                int remianStepCount = m_nCurrentLevelMaxStep - m_nStepCount;
                return (remianStepCount > 0) ? remianStepCount : 0;
            }
        }

        /// <summary>
        /// Set by CheckGameOver from the scene's empty-space check. OnGameLost uses it to decide
        /// whether buying steps is offered. PlayLoadedLevel clears it until the next check.
        /// </summary>
        private bool m_bHasEmptyPlace = true;

        public override void Init()
        {
            base.Init();

            // Reset on every Init, including the repeat calls that return early below.
            m_nStepCount = 0;

            bool bInitialized = m_bHaveInited;
            if (bInitialized)
            {
                return;
            }
            m_bHaveInited = true;

            // Defaults are next level 1, current level 0 and last stay 0. These keys must match
            // the ones written in LoadLevelData, PlayLoadedLevel, OnGameOver and FinishLevel.
            m_nNextLevel = PlayerPrefs.GetInt("NextLevel", 1);
            UI.UICommon.DlgBase<DlgStepLimitLevel, DlgStepLimitLevelBehaviour>.singleton.NextLevel = m_nNextLevel;

            m_nCurrentLevel = PlayerPrefs.GetInt("Curentlevel", 0);
            m_nLastStayLevel = PlayerPrefs.GetInt("LastStaylevel", 0);

            // Only the level row is restored here; the target score stays unset until
            // LoadLevelData runs.
            m_dataSteplimitlevelCurrent = DataSteplimitlevelManager.Instance.GetDataByLevel(m_nCurrentLevel);
        }

        public override void ReStart()
        {
            base.ReStart();
            // Recomputes the step budget from the level data and saved steps before starting the
            // same level again.
            ResetCurrentLevel();
            PlayLoadedLevel();
        }

        public override void OnEachStepFinish()
        {
            base.OnEachStepFinish();

            m_nStepCount++;
            if (!m_bHaveMoved)
                m_bHaveMoved = true;

            // Item effects are switched off when more than five free areas remain and either more
            // than five steps are left or the score bar is at 75% or more. Otherwise they are
            // switched on. For example, with four free areas they are always on.
            if (SceneManager.singleton.GetAllSpaceArea().Count > 5 && (RemainStepCount > 5 || UI.UICommon.DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.uiBehaviour.m_ProgressScore.Value >= 0.75f))
            {
                UI.UICommon.DlgBase<DlgController, DlgControllerBehaviour>.singleton.SetllItemsEffectActive(false); 
            }
            else
            {
                UI.UICommon.DlgBase<DlgController, DlgControllerBehaviour>.singleton.SetllItemsEffectActive(true); 
            }

            // One-time hint shown when exactly five steps remain and the score bar is under 75%.
            // The flag defaults to 1 and is set to 0 here, so the hint never fires again.
            if (RemainStepCount == 5 && Client.UI.UICommon.DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.uiBehaviour.m_ProgressScore.Value < 0.75f && PlayerPrefs.GetInt("IsFirstNearStepLimitLost", 1) == 1) 
            {
                TutorialManager.singleton.SetStepLimitTutorialStepFour();
                PlayerPrefs.SetInt("IsFirstNearStepLimitLost", 0);
            }

            // Once the end is latched, only the effect and hint handling above runs. The early
            // return also leaves m_nLastStepScore unchanged.
            if (m_bCurrentOver)
                return;

            if (CheckGameOver())
            {
                // Hides the controller mask and blocks pausing before the win or loss is handled.
                UI.UICommon.DlgBase<DlgController, DlgControllerBehaviour>.singleton.uiBehaviour.m_Group_Mask.SetVisible(false);
                UI.UICommon.DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.CanPause = false;
                if (!m_bCurrentWin)
                {
                    m_bCurrentOver = true;
                    OnGameLost();
                }
                else
                {
                    // A win is confirmed only on a step that did not change the score. If this
                    // step still raised the score, the run stays open, and a later step or
                    // OnMergeShowComplete finishes it.
                    if (m_nLastStepScore == PlayerRole.singleton.Score)
                    {
                        m_bCurrentOver = true;
                        OnGameWin();
                    }
                }
            }

            m_nLastStepScore = PlayerRole.singleton.Score;
        }

        public void OnMergeShowComplete()
        {
            // Highest tier the current score reaches. A rise above m_currentReward starts the gift
            // animation for that new tier.
            int newReward = CheckRewardInLevel();
            //安装礼包动画
            if (m_currentReward < newReward)
            {
                m_currentReward = newReward;
                GetRewardInLevel(newReward);
            }


            if (m_bCurrentOver)
            {
                //已经胜利或已经失败
            }
            else if (CheckGameOver())
            {
                // Latched before OnGameWin or OnGameLost, so OnGameOver sees the flag set and
                // plays the matching sound.
                m_bCurrentOver = true;

                if (m_bCurrentWin)
                    OnGameWin();
                else
                    OnGameLost();
            }
        }

        //返回要领取等级
        private int CheckRewardInLevel()
        {
            // Tiers are checked from the highest down, and a threshold of 0 or less disables its
            // tier. For example, Reward1 100, Reward2 300, Reward3 0 and a score of 350 gives tier
            // 2.
            if ((int)PlayerRole.singleton.Score >= m_dataSteplimitlevelCurrent.Reward3 && 0 < m_dataSteplimitlevelCurrent.Reward3)
            {
                return 3;
            }
            else if ((int)PlayerRole.singleton.Score >= m_dataSteplimitlevelCurrent.Reward2 && 0 < m_dataSteplimitlevelCurrent.Reward2)
            {
                return 2;
            }
            else if ((int)PlayerRole.singleton.Score >= m_dataSteplimitlevelCurrent.Reward1 && 0 < m_dataSteplimitlevelCurrent.Reward1)
            {
                return 1;
            }
            return 0;
        }

        public void GetRewardInLevel(int rewardLevel)
        {
            // The coroutine picks the gift from m_currentReward, which the caller sets just before
            // this call.
            UnityGameEntry.Instance.StartCoroutine(RewardSignScaleAni());
        }

        private System.Collections.IEnumerator RewardSignScaleAni()
        {
            GameObject obj = null;
            // Chooses the gift sprite of the tier just reached. Any other value logs an error and
            // leaves obj null.
            switch (m_currentReward)
            {
                case 1:
                    obj = UI.UICommon.DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.uiBehaviour.m_ButtonGiftOne.CachedTransform.FindChild("SpriteGift").gameObject;
                    break;
                case 2:
                    obj = UI.UICommon.DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.uiBehaviour.m_ButtonGiftTwo.CachedTransform.FindChild("SpriteGift").gameObject;
                    break;
                case 3:
                    obj = UI.UICommon.DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.uiBehaviour.m_ButtonGiftThree.CachedTransform.FindChild("SpriteGift").gameObject;
                    break;
                default:
                    Debug.LogError("m_currentReward is illegal");
                    break;
            }

            // Waits for the frame to end, scales the gift up to 100x80 over 0.05 s, then down to
            // 20x16 over 0.2 s, and grants the reward only after both tweens.
            yield return new WaitForEndOfFrame();
            UIManager.singleton.BeginTweenScale(obj, 0.05f, new Vector3(100f, 80f, 1f));
            yield return new WaitForSeconds(0.05f);
            UIManager.singleton.BeginTweenScale(obj, 0.2f, new Vector3(20f, 16f, 1f));
            yield return new WaitForSeconds(0.2f);
            GetReward();
        }

        //-----------额外奖励----------------
        private void GetReward()
        {
            // Builds cumulative weight bounds in order: gold, ClearOne, ChangeColor, SwitchPos,
            // then bombs of levels 1 to 3. For example, Gold 10, ClearOne 5, ChangeColor 5,
            // SwitchPos 0 and BombOne 20 give bounds 10, 15, 20, 20, 40, 40, 40.
            int gold = m_dataSteplimitlevelCurrent.Gold;
            int item1 = m_dataSteplimitlevelCurrent.ClearOne + gold;
            int item2 = m_dataSteplimitlevelCurrent.ChangeColor + item1;
            int item3 = m_dataSteplimitlevelCurrent.SwitchPos + item2;
            int bomb1 = m_dataSteplimitlevelCurrent.BombOne + item3;
            int bomb2 = m_dataSteplimitlevelCurrent.BombTwo + bomb1;
            int bomb3 = m_dataSteplimitlevelCurrent.BombThree + bomb2;

            // A total weight of 0 means the level defines no extra reward.
            if (0 == bomb3)
            {
                //没设定奖励
            }
            else
            {
                //设定奖励
                int randomNum = 0;
                // On an empty scene the roll covers only gold and items (0 up to item3), never
                // bombs. Random.Range with ints excludes its upper bound.
                if (SceneManager.singleton.IsEmpty())
                {
                    randomNum = Random.Range(0, item3);
                }
                else
                {
                    randomNum = Random.Range(0, bomb3);
                }
                // Each branch owns the half-open range from the previous bound to its own. With
                // the example bounds, rolls 0-9 give gold, 10-14 ClearOne, 15-19 ChangeColor and
                // 20-39 a level-1 bomb. ClearOne grants EnumItemType.Item2, ChangeColor Item1 and
                // SwitchPos Item3.
                if (randomNum < gold)
                {
                    //金币奖励
                    string goldRange = m_dataSteplimitlevelCurrent.GoldRange;
                    //设定有金币
                    string[] goldArray = goldRange.Split(';');
                    // GoldRange is expected as "min;max". With fewer than two parts, no gold is
                    // granted and no animation plays.
                    if (goldArray.Length < 2)
                    {
                        return;
                    }
                    // int.Parse throws on non-numeric parts.
                    int min = int.Parse(goldArray[0]);
                    int max = int.Parse(goldArray[1]);
                    // Adding 1 makes max inclusive: "5;10" gives 5 to 10 gold.
                    int reward = Random.Range(min, max + 1);
                    PlayerRole.singleton.Gold += (uint)reward;
                    //播放领取动画
                    UnityGameEntry.Instance.StartCoroutine(MergeShowController.singleton.RewardGoldAniPlay());
                }
                else if (randomNum < item1)
                {
                    //移除障碍道具
                    UnityGameEntry.Instance.StartCoroutine(MergeShowController.singleton.RewardItemAniPlay(EnumItemType.Item2));
                }
                else if (randomNum < item2)
                {
                    //变色道具
                    UnityGameEntry.Instance.StartCoroutine(MergeShowController.singleton.RewardItemAniPlay(EnumItemType.Item1));
                }
                else if (randomNum < item3)
                {
                    //位置调整道具
                    UnityGameEntry.Instance.StartCoroutine(MergeShowController.singleton.RewardItemAniPlay(EnumItemType.Item3));
                }
                else if (randomNum < bomb1)
                {
                    //1级小炸弹
                    UnityGameEntry.Instance.StartCoroutine(MergeShowController.singleton.RewardBombletAniPlay(1));
                }
                else if (randomNum < bomb2)
                {
                    //2级小炸弹
                    UnityGameEntry.Instance.StartCoroutine(MergeShowController.singleton.RewardBombletAniPlay(2));
                }
                else if (randomNum < bomb3)
                {
                    //3级小炸弹
                    UnityGameEntry.Instance.StartCoroutine(MergeShowController.singleton.RewardBombletAniPlay(3));
                }
            }
        }

        /// <summary>
        /// Checks run in order: already latched, target score reached, no empty space, step budget
        /// used up. Because the score is checked first, reaching the target on the last step counts
        /// as a win. The method writes m_bCurrentWin and, when reached, m_bHasEmptyPlace.
        /// </summary>
        public bool CheckGameOver()
        {
            if (m_bCurrentOver)
                return true;

            m_bCurrentWin = CheckFinishCurrentLevel((int)PlayerRole.singleton.Score);
            if (m_bCurrentWin)
                return true;


            List<EnumHexagonDirection> result = null;
            m_bHasEmptyPlace = SceneManager.singleton.CheckEmptySpace(out result);
            if (!m_bHasEmptyPlace)
                return true;

            // For example, with a budget of 20 the run ends on the 20th step; a bought +5 moves
            // that point out.
            bool bLostByStep = m_nStepCount >= m_nCurrentLevelMaxStep;
            if (bLostByStep)
                return true;

            return false;
        }

        private void OnGameWin()
        {
            OnGameOver();



            // On a first clear of the frontier level, the bonus flag is reset to 0 before
            // FinishLevel advances NextLevel.
            if (m_nCurrentLevel == m_nNextLevel)
            {
                PlayerPrefs.SetInt("Level" + m_nCurrentLevel + "HaveGottenBonus", 0);
            }

            // Unlocks the next level and adds the level's gold, then saves the game.
            FinishLevel(m_nCurrentLevel);
            GameSaveMgr.Singleton.SaveData(true, false);
            StatisticEvent.singleton.FinishLevel("StepLimitLevel" + m_nCurrentLevel);
        }

        /// <summary>
        /// A loss with free space shows the buy-steps dialog when the player can afford it;
        /// otherwise the run ends at once. FailLevel is recorded on every loss, including later
        /// losses after steps were bought.
        /// </summary>
        private void OnGameLost()
        {
            //无逻辑------之前先判断可消类型是否可以能有可消空间
            if (m_bHasEmptyPlace)
            {
                uint needGold = CalculateBuyStepGold();
                if (PlayerRole.singleton.Gold < needGold)
                {
                    OnGameOver();
                    return;
                }
                CreatBuyStepDlg();
            }
            else
                OnGameOver();

            StatisticEvent.singleton.FailLevel("StepLimitLevel" + m_nCurrentLevel);
        }

        private void CreatBuyStepDlg()
        {
            // Builds the tip dialog from a title, an explanation line and a price button that
            // calls BuyStep.
            UI.UICommon.DlgBase<DlgTip, DlgTipBehaviour>.singleton.CreatUI(DlgTip.EnumUIStyle.eUIStyle_Title,
                new Vector2(0f, 135f),
                new DlgTip.LabelInfo(MultiLanguageMgr.GetText("StepOverTitle"),
                new Color(1f, 0.8627451f, 0.4f),
                new Vector2(50f, 50f)),
                null);

            UI.UICommon.DlgBase<DlgTip, DlgTipBehaviour>.singleton.CreatUI(DlgTip.EnumUIStyle.eUIStyle_Text,
                new Vector2(0, 65),
                new DlgTip.LabelInfo(MultiLanguageMgr.GetText("StepOverTipCommon"),
                new Color32(227, 100, 136, 255),
                new Vector2(30f, 30f)),
                null);

            // Chinese text uses a wider gap before the price and a different horizontal offset
            // (-70 instead of -93).
            if (UserOptions.Singleton.Language == SystemLanguage.Chinese)
            {
                UI.UICommon.DlgBase<DlgTip, DlgTipBehaviour>.singleton.CreatUI(DlgTip.EnumUIStyle.eUIStyle_Button,
                        new Vector2(0f, -65f),
                        new DlgTip.LabelInfo(CalculateBuyStepGold().ToString() + "  " + MultiLanguageMgr.GetText("StepOverAdd5Step"),
                                                Color.white,
                                                new Vector2(30f, 30f)),
                        new DlgTip.SpriteInfo("gold", new Vector2(40f, 40f)),
                        BuyStep,-70, 20
                                                );
            }
            else
            {
                UI.UICommon.DlgBase<DlgTip, DlgTipBehaviour>.singleton.CreatUI(DlgTip.EnumUIStyle.eUIStyle_Button,
                        new Vector2(0f, -65f),
                        new DlgTip.LabelInfo(CalculateBuyStepGold().ToString() + " " + MultiLanguageMgr.GetText("StepOverAdd5Step"),
                        Color.white,
                        new Vector2(30f, 30f)),
                        new DlgTip.SpriteInfo("gold", new Vector2(40f, 40f)),
                        BuyStep,-93, 20);
            }
            // Closing the dialog without buying ends the run.
            UI.UICommon.DlgBase<DlgTip, DlgTipBehaviour>.singleton.SetCloseButtonEvent(OnGameOver);
        }

        private void BuyStep()
        {
            // The price is checked again at click time; too little gold ends the run instead.
            uint needGold = CalculateBuyStepGold();
            if (PlayerRole.singleton.Gold < needGold)
            {
                OnGameOver();
                return;
            }

            PlayerRole.singleton.Gold -= needGold;

            UI.UICommon.DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.RefreshGold();
            StatisticEvent.singleton.UseItem("AddStep", 1, needGold);

            // Giving back five used steps adds five remaining: for example, a budget of 20 with 20
            // used becomes 15 used, so 5 remain.
            m_nStepCount -= 5;
            // The purchase counter is increased after charging, so the next price is higher.
            ++UI.UICommon.DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.BuyStepCount;

            // Clearing the latch lets the next step run CheckGameOver again, and unmasks the
            // controller and allows pausing again.
            m_bCurrentOver = false;
            UI.UICommon.DlgBase<DlgController, DlgControllerBehaviour>.singleton.uiBehaviour.m_Group_Mask.SetVisible(true);
            UI.UICommon.DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.CanPause = true;

            //数字刷新动画
            Vector3 startVec = UI.UICommon.DlgBase<DlgTip, DlgTipBehaviour>.singleton.uiBehaviour.m_Button_EnumGroup.CachedTransform.position;
            Vector3 endVec = UI.UICommon.DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.uiBehaviour.m_Label_StepCount.CachedTransform.position;
            Client.Scene.EffectPoolManager.singleton.PlayTweenEffect("lztuowei", startVec, endVec,0.4f,Vector3.one,Vector3.one);

            // The step label refreshes after 0.4 s, the same length as the trail effect flying
            // toward it.
            UnityGameEntry.Instance.StartCoroutine(WaitRefreshGold());
        }

        private uint CalculateBuyStepGold()
        {
            int a = 0, b = 0;
            if (int.TryParse(Game.DataConfigManager.Instance.GetDataById("BuyStepInGoldIntA").Value, out a) && int.TryParse(Game.DataConfigManager.Instance.GetDataById("BuyStepInGoldIntB").Value, out b))
            {
                // Price is A*(purchases+1)+B from config. For example, A=10 and B=20 give 30 for
                // the first purchase and 40 for the second.
                return (uint)(a * (UI.UICommon.DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.BuyStepCount + 1) + b);
            }
            else
            {
                Debug.LogError("when call CalculateBuyStepGold(), Get the a and b Faied");
                // If either config value fails to parse, the price is 0.
                return 0u;
            }     
        }

        private System.Collections.IEnumerator WaitRefreshGold()
        {
            yield return new WaitForSeconds(0.4f);
            UI.UICommon.DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.RefreshStep();
        }

        private void OnGameOver()
        {
            // Stops controller animations and effects, finishes the mode through GameLogicManager
            // and hides the controller mask.
            UI.UICommon.DlgBase<DlgController, DlgControllerBehaviour>.singleton.StopPlayGarbageAnimation();
            UI.UICommon.DlgBase<DlgController, DlgControllerBehaviour>.singleton.SetllItemsEffectActive(false);
            GameLogicManager.singleton.Finish();
            UI.UICommon.DlgBase<DlgController, DlgControllerBehaviour>.singleton.uiBehaviour.m_Group_Mask.CachedGameObject.SetActive(false);

            // Clears the saved last-stayed level, so no level is treated as one to return to.
            m_nLastStayLevel = 0;
            PlayerPrefs.SetInt("LastStaylevel", m_nLastStayLevel);
            ClientMain.singleton.ChangeGameState(EnumGameState.eGameState_FreeTimeStepLimit);

            // Marks this level and the next one as over, so LoadLevelData starts them fresh. The
            // key is built left to right, so level 3 also writes "4IsOver" (3+1 is added before
            // the string).
            PlayerPrefs.SetInt(m_nCurrentLevel + "IsOver", 1);
            PlayerPrefs.SetInt(m_nCurrentLevel +1+ "IsOver", 1);

          
            // The end sound plays only when the run was latched over. Win or lose is chosen by
            // m_bCurrentWin.
            if (m_bCurrentOver)
            {
                AudioManager.singleton.FadeToBgMusic(0.5f, 0.1f);
                if (m_bCurrentWin)
                    AudioManager.singleton.Play("event_game_win");
                else
                    AudioManager.singleton.Play("event_game_lose");
            }

        }

        public bool CheckFinishCurrentLevel(int nScore)
        {
            // With no target loaded yet (0), any score counts as finished.
            return nScore >= m_nCurrentLevelNeedScore;
        }

        public void LoadLevelData(int nLevelNumber)
        {
            // Only unlocked levels that exist in the data are accepted. Others return silently and
            // leave the state unchanged.
            if (nLevelNumber > m_nNextLevel || nLevelNumber > DataSteplimitlevelManager.Instance.Count)
            {
                return;
            }
            // Clears the scene and resets the player before the level's state is rebuilt.
            SceneManager.singleton.Clear();

            m_nCurrentLevel = nLevelNumber;
            PlayerPrefs.SetInt("Curentlevel", nLevelNumber);

            m_dataSteplimitlevelCurrent = DataSteplimitlevelManager.Instance.GetDataByLevel(m_nCurrentLevel);
            m_nCurrentLevelNeedScore = m_dataSteplimitlevelCurrent.Target;

            PlayerRole.singleton.Reset();

            // The over flag defaults to 1, so a level never started begins fresh. A 0, written by
            // PlayLoadedLevel, means an unfinished run whose saved data is restored.
            if (PlayerPrefs.GetInt(nLevelNumber + "IsOver", 1) == 1)
            {
                ResetCurrentLevel();

            }

            else
            {
                GameSaveMgr.Singleton.RefreshStepLimitData(true);
                // If the saved remaining count is 0 or less, the budget keeps whatever value it
                // had before.
                if (GameSaveMgr.Singleton.RemainStepCount > 0)
                {
                    m_nCurrentLevelMaxStep = GameSaveMgr.Singleton.RemainStepCount;
                }
            }

        }

        public void PlayLoadedLevel()
        {
            // Repeats LoadLevelData's bounds check, so a rejected level is never started.
            if (m_nCurrentLevel > m_nNextLevel || m_nCurrentLevel > DataSteplimitlevelManager.Instance.Count)
            {
                return;
            }

            // With no energy, the buy-energy dialog is shown and the level is not started.
            if (EnergyManager.Singleton.CurrentEnergy == 0)
            {
                UI.UICommon.DlgBase<DlgBuyEnergy, DlgBuyEnergyBehaviour>.singleton.SetVisible(true);
                return;
            }

            GameLogicManager.singleton.StartMode(EnumGameModeType.eGameMode_StepLimit);
            m_nLastStayLevel = m_nCurrentLevel;
            PlayerPrefs.SetInt("LastStaylevel", m_nCurrentLevel);
            // Flags the level as in progress, so an interrupted session resumes it through
            // LoadLevelData.
            PlayerPrefs.SetInt(m_nCurrentLevel + "IsOver", 0);

            // Starts at the tier the current score already reaches, so a resumed run does not
            // grant those rewards again.
            m_currentReward = CheckRewardInLevel();
            m_bHaveMoved = false;
            m_bCurrentWin = false;
            m_bCurrentOver = false;
            m_bHasEmptyPlace = false;
            // Seeds the score baseline that OnEachStepFinish uses to confirm a win.
            m_nLastStepScore = PlayerRole.singleton.Score;

            StatisticEvent.singleton.StartLevel("StepLimitLevel" + m_nCurrentLevel);
        }

        private void ResetCurrentLevel()
        {
            GameSaveMgr.Singleton.RefreshStepLimitData(false);
            // The budget is the saved remaining steps plus the level's Step. For example, Step 25
            // with 0 saved gives 25 steps.
            m_nCurrentLevelMaxStep = GameSaveMgr.Singleton.RemainStepCount + m_dataSteplimitlevelCurrent.Step;
            m_nStepCount = 0;
        }

        /// <summary>
        /// Adds the parsed bonus counts for item types 101, 102 and 103; other types are ignored.
        /// Then it records the bonus as taken for this level.
        /// </summary>
        public void GetCurrentLevelBonus()
        {

            var dict = GetCurrentLevelBonusNumber();
            const int itemType1 = 101;
            if (dict.ContainsKey(itemType1))
            {
                ItemManager.singleton.AddItemNumber(itemType1, dict[itemType1]);
            }
            const int itemType2 = 102;
            if (dict.ContainsKey(itemType2))
            {
                ItemManager.singleton.AddItemNumber(itemType2, dict[itemType2]);
            }
            const int itemType3 = 103;
            if (dict.ContainsKey(itemType3))
            {
                ItemManager.singleton.AddItemNumber(itemType3, dict[itemType3]);
            }

            PlayerPrefs.SetInt("Level" + m_nCurrentLevel + "HaveGottenBonus", 1);
        }

        public Dictionary<int, int> GetCurrentLevelBonusNumber()
        {
            Dictionary<int, int> typeNumDict = new Dictionary<int, int>();
            string rewardItems = DataSteplimitlevelCurrent.RewardItems;
            // Format is "{type;num}" repeated. "{101;2}{103;1}" splits into "{101;2", "{103;1" and
            // "", giving {101:2, 103:1}. Pieces without exactly two parts are skipped, a repeated
            // type throws in Add, and non-numeric parts throw in int.Parse.
            string[] itemArray = rewardItems.Split('}');
            for (int i = 0; i < itemArray.Length; ++i)
            {
                string item = itemArray[i].Trim('{');
                string[] itemInfo = item.Split(';');
                if (itemInfo.Length == 2)
                {
                    int type = int.Parse(itemInfo[0]);
                    int num = int.Parse(itemInfo[1]);
                    typeNumDict.Add(type, num);
                }
            }
            return typeNumDict;
        }

        private void FinishLevel(int nLevelNumber)
        {
            // Only finishing the frontier level unlocks the next one; replaying an earlier level
            // does not.
            if (nLevelNumber == m_nNextLevel)
            {
                ++m_nNextLevel;
                PlayerPrefs.SetInt("NextLevel", m_nNextLevel);
                UI.UICommon.DlgBase<DlgStepLimitLevel, DlgStepLimitLevelBehaviour>.singleton.NextLevel = m_nNextLevel;
            }

            DataSteplimitlevel data = DataSteplimitlevelManager.Instance.GetDataByLevel(nLevelNumber);
            int GoldReward = data.RewardGold;

            // The level's gold reward is added on every win, including replays.
            PlayerRole.singleton.Gold += (uint)GoldReward;
        }

        public EnumLevelState GetLevelState(int nLevelNumber)
        {
            // Relative to NextLevel: with NextLevel 5, level 3 is finished, 5 in progress and 6
            // unreached.
            if (nLevelNumber < m_nNextLevel)
                return EnumLevelState.eLevelState_Finished;
            else if (nLevelNumber == m_nNextLevel)
                return EnumLevelState.eLevelState_InProgree;
            else
                return EnumLevelState.eLevelState_Unreached;
        }
    }
}
