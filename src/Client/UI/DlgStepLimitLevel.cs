/*
 * Drives the step-limit level map, a list whose item positions give level numbers and whose
 * background sprite shows each level's state. Every fifth level is a gift level. OnShow re-inits
 * GameModeStepLimit, hides the map markers, stops coroutines left from the previous show and
 * checks whether the level just finished has an unclaimed gift; if so, level taps are ignored.
 * SetLevelProgress then styles each item by its state, attaches the target marker to the
 * in-process level and starts the delayed marker and gift coroutines. A tap on a reachable level
 * either plays level 1 directly, when there is no saved progress, or hands the level to DlgStart.
 */
using Client.Common;
using Client.Logic;
using Client.Logic.GameMode;
using Client.UI.UICommon;
using Common;
using UnityEngine;
using System.Collections;
using Effect;
using UnityAssetEx;
using UnityAssetEx.Export;
using norroliaClient;

namespace Client.UI
{
    public class DlgStepLimitLevel : DlgBase<DlgStepLimitLevel, DlgStepLimitLevelBehaviour>
    {
        public override string fileName
        {
            get { return "DlgStepLimitLevel"; }
        }

        public override int layer
        {
            get { return 3; }
        }

        /// <summary>
        /// A single gift object, created on first use and moved between level items. All gift
        /// states act on this one instance.
        /// </summary>
        GameObject m_gameObjectGift;
        /// <summary>
        /// Level the map is shown for, set through NextLevel before showing. OnShow checks the
        /// level before it (m_nextlevel − 1) for an unclaimed bonus.
        /// </summary>
        int m_nextlevel = 1;
        /// <summary>
        /// When true, OnButtonLevelClick ignores every level tap. Nothing in this class sets it
        /// back to false; the NeedOpenGift setter is the way to clear it.
        /// </summary>
        bool m_bNeedOpenGift = false;

		protected override void OnShow()
		{
			base.OnShow();
            // The game mode is re-initialised before SetLevelProgress queries level states from
            // it.
            GameModeStepLimit.Singleton.Init();
            uiBehaviour.m_mapstart.SetVisible(false);
            uiBehaviour.m_mapkaishi.SetVisible(false);
            uiBehaviour.m_maptarget.SetVisible(false);
            uiBehaviour.m_ItemTarget.SetVisible(false);
		    // Stops delayed reveals still pending from a previous show, so markers from an older
		    // layout don't pop up after the new one is built.
		    uiBehaviour.StopAllCoroutines();
            // When the level just finished (m_nextlevel - 1) is a multiple of 5 and its bonus is
            // not taken, level taps wait for the gift. A missing key defaults to 1, which means the
            // bonus is already taken.
            if ((m_nextlevel-1) > 0 && ((m_nextlevel - 1) % 5) == 0)
            {
                if (PlayerPrefs.GetInt("Level" + (m_nextlevel - 1) + "HaveGottenBonus", 1) == 0)
                {
                    m_bNeedOpenGift = true;
                }
            }
            SetLevelProgress(m_nextlevel);
            if (PlayerPrefs.GetInt("IsFirstShowStepLimitLevel", 0) == 0)
            {
                PlayerPrefs.SetInt("IsFirstShowStepLimitLevel", 1);
                TutorialManager.singleton.SetStepLimitTutorialStepTwo();
            }
        }

       
        /// <summary>
        /// Waits 1.5 s, then shows the Chinese-language start marker or the other one, depending on
        /// the language option.
        /// </summary>
        IEnumerator DelayShowMapStart()
        {
            uiBehaviour.m_mapkaishi.SetVisible(false);
            uiBehaviour.m_mapstart.SetVisible(false);
            yield return new WaitForSeconds(1.5f);
            if (UserOptions.Singleton.Language == SystemLanguage.Chinese)
            {
                SpineAnimBaseBehaviour animMapKaishi = uiBehaviour.m_mapkaishi.CachedGameObject.GetComponent<SpineAnimBaseBehaviour>();
                uiBehaviour.m_mapkaishi.SetVisible(true);
                // The animation is reset and started only while the dialog object is active,
                // because the coroutine may resume after the dialog has been hidden.
                if (animMapKaishi != null && uiBehaviour.CachedGameObject.activeSelf)
                {
                    animMapKaishi.ResetAnim();
                    animMapKaishi.SetAnim("mapstart");
                }
            }
            else
            {
                SpineAnimBaseBehaviour animMapStart = uiBehaviour.m_mapstart.CachedGameObject.GetComponent<SpineAnimBaseBehaviour>();
                uiBehaviour.m_mapstart.SetVisible(true);
                if (animMapStart != null && uiBehaviour.CachedGameObject.activeSelf)
                {
                    animMapStart.ResetAnim();
                    animMapStart.SetAnim("mapstart");
                }
            }
            
        }

        /// <summary>
        /// Timeline: the target item is hidden, the target marker appears with its animation at 0.5
        /// s, and the target item reappears at 1.0 s.
        /// </summary>
        IEnumerator DelayShowMapTarget()
        {
            uiBehaviour.m_ItemTarget.SetVisible(false);
            yield return new WaitForSeconds(0.5f);
            SpineAnimBaseBehaviour animMapTarget = uiBehaviour.m_maptarget.CachedGameObject.GetComponent<SpineAnimBaseBehaviour>();
            uiBehaviour.m_maptarget.SetVisible(true);
            if (animMapTarget != null)
            {
                animMapTarget.ResetAnim();


                animMapTarget.SetAnim("maptarget");
            }
            yield return new WaitForSeconds(0.5f);
            uiBehaviour.m_ItemTarget.SetVisible(true);
        }



        /// <summary>
        /// True when the level item's local x is 170 or less. The target marker then sits to the
        /// item's right; otherwise it is mirrored to the left.
        /// </summary>
        bool IsTargetRight(Vector3 postion)
        {
            return postion.x <= (170);
        }


        /// <summary>
        /// Styles every list item from GameModeStepLimit's level state. Completed levels use
        /// levelicon_03, the in-process level uses levelicon_01 and locked levels use levelicon_02,
        /// all at 64×73. Gift levels, every multiple of 5, are drawn at 93×85 with the gift sprite
        /// while in process or locked. The nNextLevel argument is not read inside the loop.
        /// </summary>
        public void SetLevelProgress(int nNextLevel)
        {

            IXUIList list = uiBehaviour.m_LevelList;
            for (int i = 0; i < list.Count; i++)
            {
                IXUIListItem item = list.GetItemByIndex(i);
                IXUILabel Label = item.GetUIObject("LabelLevelNum") as IXUILabel;
                IXUISprite backGround = item.GetUIObject("SpriteBg") as IXUISprite;
                IXUIButton btn = item.GetUIObject("ButtonTip") as IXUIButton;
                if (Label == null || backGround == null)
                {
                    Debug.LogError("Missing some component");
                    continue;
                }
                // The level number comes from the item's sibling order in the hierarchy, not from
                // the list index i. Reordering children therefore renumbers the levels.
                int nLevelNumber = item.CachedTransform.GetSiblingIndex()+1;
            
                Label.SetText(nLevelNumber.ToString());
                EnumLevelState tLevelState = GameModeStepLimit.Singleton.GetLevelState(nLevelNumber);
                // Only level 1's tip button is shown, and only while level 1 is in process. In
                // that case the start marker is also scheduled.
                if (nLevelNumber == 1)
                {
                    if (btn != null)
                    {
                        btn.SetVisible(tLevelState == EnumLevelState.INPROCESS);
                        if (tLevelState == EnumLevelState.INPROCESS)
                        {
                            btn.RegisterClickEventHandler(OnButtonLevelClick);
                            uiBehaviour.StartCoroutine(DelayShowMapStart());
                        }
                    }
                }
                switch (tLevelState)
                {
                    case EnumLevelState.COMPLETED:
                        if (nLevelNumber % 5 == 0)
                        {
                            // The key defaults to 1 (claimed). An explicit 0 means the bonus is
                            // unclaimed: the number and background are hidden and the gift-opening
                            // sequence plays on this item.
                            if (PlayerPrefs.GetInt("Level" + nLevelNumber + "HaveGottenBonus", 1)  == 0)
                            {
                                Label.SetText("");
                                backGround.SetVisible(false);
                                uiBehaviour.StartCoroutine(DelayShowGift(nLevelNumber, item.CachedTransform, GiftState.NeedOpen));
                            }
                            else
                            {
                                backGround.SetVisible(true);
                                backGround.CachedTransform.localScale = new Vector3(64, 73, 1);
                                backGround.SetSprite("levelicon_03");
                                SetGift(nLevelNumber, item.CachedTransform, GiftState.Hide);
                            }
                        }
                        else
                        {
                            backGround.SetVisible(true);
                            backGround.CachedTransform.localScale = new Vector3(64, 73, 1);
                            backGround.SetSprite("levelicon_03");
                        }

                        break;
                    case EnumLevelState.INPROCESS:
                        if (nLevelNumber % 5 == 0)
                        {
                            backGround.SetVisible(true);
                            Label.SetText("");
                            backGround.SetSprite("gift");
                            backGround.CachedTransform.localScale = new Vector3(93, 85, 1);
                        }
                        else
                        {
                            backGround.SetVisible(true);
                            backGround.CachedTransform.localScale = new Vector3(64, 73, 1);
                            backGround.SetSprite("levelicon_01");
                        }
                        // The target label shows the Target of DataSteplimitlevelNext, the level
                        // that is next to play.
                        uiBehaviour.m_LabelTargetNum.SetText(GameModeStepLimit.Singleton.DataSteplimitlevelNext.Target.ToString());
                        uiBehaviour.m_maptarget.CachedTransform.parent = item.CachedTransform;
                        uiBehaviour.m_maptarget.CachedTransform.localPosition = new Vector3(28, 18, -6);

                        uiBehaviour.m_ItemTarget.CachedTransform.parent = item.CachedTransform;
                        // The marker and target item are reparented under the in-process item, so
                        // the local positions set below are relative to that level's icon.
                        if (IsTargetRight(item.CachedTransform.localPosition))
                        {
                            uiBehaviour.m_ItemTarget.CachedTransform.localPosition = new Vector3(69, 20, 0f);
                            uiBehaviour.m_maptarget.CachedTransform.localPosition = new Vector3(28, 18, -6);
                            uiBehaviour.m_maptarget.CachedTransform.localEulerAngles = new Vector3(0, 0, 0);
							uiBehaviour.m_SpriteTarget_ZH.CachedTransform.localPosition = new Vector3 (-13, 0, 0);
							uiBehaviour.m_LabelTargetNum.CachedTransform.localPosition = new Vector3 (0, -14, -5);
							uiBehaviour.m_SpriteTargetSelect.CachedTransform.localPosition = new Vector3 (40, 15.5f, -5);
                        }
                        else
                        {
                            uiBehaviour.m_ItemTarget.CachedTransform.localPosition = new Vector3(-69, 20, 0);
                            uiBehaviour.m_maptarget.CachedTransform.localPosition = new Vector3(-28, 18, -6);
                            uiBehaviour.m_maptarget.CachedTransform.localEulerAngles = new Vector3(0, 180, 0);
							uiBehaviour.m_SpriteTarget_ZH.CachedTransform.localPosition = new Vector3 (13, 0, 0);
							// The label is shifted left by 15 units per character so that longer
							// numbers still end beside the marker. Example: "2500" has 4
							// characters, giving x = −60.
							uiBehaviour.m_LabelTargetNum.CachedTransform.localPosition = new Vector3 (-uiBehaviour.m_LabelTargetNum.GetText ().Length * 15, -14, -5);
							uiBehaviour.m_SpriteTargetSelect.CachedTransform.localPosition = new Vector3 (-40, 15.5f, -5);
                        }
						uiBehaviour.m_maptarget.CachedTransform.localScale = new Vector3(100,100,1);
                        uiBehaviour.StartCoroutine(DelayShowMapTarget());
                        break;
                    case EnumLevelState.LOCK:
                        if (nLevelNumber % 5 == 0)
                        {
                            backGround.SetVisible(true);
                            backGround.CachedTransform.localScale = new Vector3(93, 85, 1);
                            backGround.SetSprite("gift");
                            Label.SetText("");
                        }
                        else
                        {
                            backGround.SetVisible(true);
                            backGround.CachedTransform.localScale = new Vector3(64, 73, 1);
                            backGround.SetSprite("levelicon_02");
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The gift opens after 0.5 s and explodes 1 s later. The gift list is then shown using
        /// data for nLevelNumber, the level whose gift it is.
        /// </summary>
        IEnumerator DelayShowGift(int nLevelNumber, Transform transLevel, GiftState giftState)
        {
            yield return new WaitForSeconds(0.5f);
            SetGift(nLevelNumber, transLevel, GiftState.NeedOpen);
            yield return new WaitForSeconds(1f);
            SetGift(nLevelNumber, transLevel, GiftState.Explode);
            // The gift's own level data is loaded before DlgStart reads the level info and shows
            // the gift list.
            GameModeStepLimit.Singleton.LoadLevelData(nLevelNumber);
            DlgStart.singleton.LoadLevelInfo(nLevelNumber);
            DlgStart.singleton.ShowGiftList();
        }

        public enum GiftState
        {
            NeedOpen,
            Explode,
            Hide,
        }

        /// <summary>
        /// Loads and instantiates the gift prefab on first call. If loading fails, every state
        /// returns without doing anything. NeedOpen needs a level transform and attaches the gift
        /// under it; Explode and Hide act wherever the gift currently is.
        /// </summary>
        public void SetGift(int nLevelNumber, Transform transLevel, GiftState giftState)
        {
            if (m_gameObjectGift == null)
            {
                Object t1 = ResourceManager.singleton.Load("Prefab/Gift");
                if (t1 != null)
                {
                    m_gameObjectGift = Object.Instantiate(t1) as GameObject;
                }
            }
            if (m_gameObjectGift == null)
            {
                return;
            }
            switch (giftState)
            {
                case GiftState.NeedOpen:
                    if (transLevel == null)
                    {
                        return;
                    }
                    m_gameObjectGift.SetActive(true);

                    // Reparenting makes the scale and position below relative to the level item,
                    // placing the gift 27 units below its centre.
                    m_gameObjectGift.transform.parent = transLevel;
                    m_gameObjectGift.transform.localScale = new Vector3(50, 50, 1);
                    m_gameObjectGift.transform.localPosition = new Vector3(0f, -27f, -2f);
                    if (m_gameObjectGift.GetComponent<SpineAnimBaseBehaviour>() != null)
                    {
                        m_gameObjectGift.GetComponent<SpineAnimBaseBehaviour>().SetAnim("mv2", true);
                    }
                    break;
                case GiftState.Explode:
                    if(m_gameObjectGift.GetComponent<SpineAnimBaseBehaviour>() != null)
                    {
                        m_gameObjectGift.GetComponent<SpineAnimBaseBehaviour>().SetAnim("mv3");
                    }
                    break;
                case GiftState.Hide:
                    if (m_gameObjectGift != null)
                    {
                        m_gameObjectGift.SetActive(false);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Read by OnShow to decide which finished level to check for an unclaimed bonus.
        /// </summary>
        public int NextLevel
        {
            get { return m_nextlevel; }
            set { m_nextlevel = value; }
        }

        public bool NeedOpenGift
        {
            get { return m_bNeedOpenGift; }
            set { m_bNeedOpenGift = value; }
        }


        /// <summary>
        /// Attaches the level-tap handler to every item's ButtonLevel. An item without that button
        /// is logged with its parent's and its own name and skipped.
        /// </summary>
        public override void RegisterEvent()
        {
            IXUIList list = uiBehaviour.m_LevelList;
            for (int i = 0; i < list.Count; i++)
            {
                IXUIListItem item = list.GetItemByIndex(i);
                IXUIButton btn = item.GetUIObject("ButtonLevel") as IXUIButton;
                if (btn == null)
                {
                    Debug.LogError(item.CachedTransform.parent.name + " " + item.CachedTransform.name + "is null");
                    continue;
                }
                btn.RegisterClickEventHandler(OnButtonLevelClick);
            }
        }

        /// <summary>
        /// Returns true whether or not the tap is acted on. It does nothing while a gift is pending
        /// or when the tapped level is beyond the game mode's NextLevel.
        /// </summary>
        bool OnButtonLevelClick(IXUIObject uiObject)
        {
             if (m_bNeedOpenGift)
             {
                 return true;
             }
            // The button is a child of the level item, so the level is the parent's sibling index
            // plus 1, matching SetLevelProgress.
            int nLevel = uiObject.CachedTransform.parent.GetSiblingIndex() + 1;
            if (nLevel > GameModeStepLimit.Singleton.NextLevel)
            {
                return true;
            }
            GameModeStepLimit.Singleton.LoadLevelData(nLevel);
            // Level 1 with an empty saved list is played at once. A null list, or any other level,
            // opens the level info in DlgStart instead.
            if (nLevel == 1 && GameSaveMgr.Singleton.ListStepLimitData != null && GameSaveMgr.Singleton.ListStepLimitData.Count == 0)
            {
                GameModeStepLimit.Singleton.PlayLoadedLevel();
            }
            else
            {
                DlgStart.singleton.LoadLevelInfo(nLevel);
                DlgStart.singleton.ShowLoadedLevelInfo();
            }
            return true;
        }
    }
}
