/*
 * Runs the in-game control area of a hexagon board game: the current set of pieces follows the
 * finger while dragged, flips direction when tapped, is placed on the board on release, or is
 * thrown away for gold through the respawn button. Item buttons check stock or gold, then switch
 * into a tool mode in which a full-screen mask catches the next tap, turns it into a board cell
 * and hands it to GameToolManager; either reset mask cancels that mode. Update eases the piece
 * base toward m_nAngle every frame. ReSpawnCount is cleared on every show and raises the respawn
 * price. Tutorial-step checks gate most of the input handlers.
 */
using Client.GameMain;
using Client.Logic;
using System;
using System.Collections;
using System.Collections.Generic;
using Client.Data;
using Common;
using Game;
using norroliaClient.Audio;
using norroliaClient.Platform;
using Effect;
using UnityEngine;

namespace Client.UI
{
    /// <summary>
    /// 游戏操作区对话框：拖放六边形块、切换方向、丢弃及道具使用
    /// </summary>
    public class DlgController : UICommon.DlgBase<DlgController, DlgControllerBehaviour>
    {
        #region 属性
        /// <summary>
        /// 对话框脚本文件名（就是ui对话框脚本的名字）
        /// </summary>
        public override string fileName { get { return "DlgController"; } }
        /// <summary>
        /// 对话框显示层级（数值越小显示在越上面）
        /// </summary>
        public override int layer { get { return -2; } }
        /// <summary>
        /// Root transform that carries the current piece set; it is null until the dialog is
        /// prepared, so callers must check before use.
        /// </summary>
        public Transform BaseTrans
        {
            get
            {
                if (Prepared)
                {
                    return uiBehaviour.m_Base.CachedTransform;
                }

                return null;
            }
        }

        /// <summary>
        /// Preview transform, with the same null-before-prepared rule as BaseTrans.
        /// </summary>
        public Transform PreviewTrans
        {
            get
            {
                if (Prepared)
                {
                    return uiBehaviour.m_Preview.CachedTransform;
                }

                return null;
            }
        }
        #endregion


        #region 字段



        /// <summary>
        /// Target rotation of the piece base in degrees. Taps change it in steps of 180, and Update
        /// eases the real rotation toward it.
        /// </summary>
        public int m_nAngle = 0;

        /// <summary>
        /// Respawns used since the dialog was last shown; each one raises the next respawn price by
        /// parameter B.
        /// </summary>
        private uint m_unReSpawnCount = 0;
        #endregion


        #region 方法

        /// <summary>
        /// Caches the objects under the respawn button and fills in item prices and counts. It has
        /// to run before RespawnAnim, LoopPlaybackGarbageAnimation and SetllItemsEffectActive,
        /// which use these cached objects.
        /// </summary>
        public override void Init()
        {
            // The legacy Animation and the Spine animation are both looked up, but only the Spine
            // one is used later for the garbage-can clip.
            m_Anim_ReSpawn = uiBehaviour.m_Button_ReSpawn.CachedGameObject.GetComponentInChildren<Animation>();
            if (!m_Anim_ReSpawn)
            {
                UnityEngine.Debug.Log("Respawn anim is null!");
            }

            m_sAnim_ReSpawn = uiBehaviour.m_Button_ReSpawn.CachedGameObject.GetComponentInChildren<SpineAnimBaseBehaviour>();
            if (!m_sAnim_ReSpawn)
            {
                UnityEngine.Debug.Log("m_sAnim_ReSpawn anim is null!");
            }

            // Obj_ResEntry is the point RespawnAnim flies discarded pieces toward.
            m_Obj_ResEntry = uiBehaviour.m_Button_ReSpawn.CachedTransform.Find("Obj_ResEntry").gameObject;
            if (null == m_Obj_ResEntry)
            {
                UnityEngine.Debug.Log("Anchor_BottomRight/Button_ReSpawn/m_Obj_ResEntry is null!");
                m_Obj_ResEntry = new GameObject("Obj_ResEntry");
                m_Obj_ResEntry.transform.SetParent(uiBehaviour.m_Button_ReSpawn.CachedTransform);
            }

            m_gameObectRespawnEffect = uiBehaviour.m_Button_ReSpawn.CachedTransform.Find("bbt_glow").gameObject;
            if (null == m_gameObectRespawnEffect)
            {
                UnityEngine.Debug.Log("Anchor_BottomRight/Button_ReSpawn/bbt_glow is null!");
            }

            // Prices are read only once here, while item counts are refreshed again through the
            // public RefreshItemsNumber.
            SetItemsPrice();

            RefreshItemsNumber();
        }

        /// <summary>
        /// Sets up a fresh round of controls: the respawn count and base position are reset, the
        /// tool mask and score popup are hidden, the tips are localised, the item panel is reset
        /// and item effects are turned off.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();

            // The count is reset before the price label is filled, so the label shows parameter A,
            // the price of the first respawn.
            ReSpawnCount = 0;
            uiBehaviour.m_Base.CachedTransform.localPosition = Vector3.zero;
            uiBehaviour.m_FullScreen_ItemUse.SetVisible(false);

            // The label is written again after each respawn by RespawnAnim and on every refresh.
            uiBehaviour.m_Label_GoldNeed.SetText(CalculateReSpawnPrice().ToString());

            uiBehaviour.m_Lbl_AddScore.SetVisible(false);

            uiBehaviour.m_LabelSwitchPositionTip.SetText(MultiLanguageMgr.GetText(1014));
            uiBehaviour.m_LabelClearOneTip.SetText(MultiLanguageMgr.GetText(1015));
            uiBehaviour.m_LabelChangeColorTip.SetText(MultiLanguageMgr.GetText(1016));
            ResetRightBottom();

            Singleton<norroliaClient.Audio.AudioManager>.singleton.Play("event_game_start");

            SetllItemsEffectActive(false);
        }
        /// <summary>
        /// Keeps the respawn price label in step with ReSpawnCount.
        /// </summary>
        protected override void OnRefresh()
        {
            base.OnRefresh();

            uiBehaviour.m_Label_GoldNeed.SetText(CalculateReSpawnPrice().ToString());
        }
        /// <summary>
        /// Runs every frame. It eases the base rotation, keeps each piece upright, and on Android
        /// lets the back key open the pause dialog.
        /// </summary>
        public override void Update()
        {
            base.Update();

            // Unity reports localEulerAngles.z in the 0 to 360 range.
            float currAngle = uiBehaviour.m_Base.CachedTransform.localEulerAngles.z;
            // Within 10 degrees of the target the rotation snaps exactly onto it, so the easing
            // below cannot leave it slightly off.
            if (Mathf.Abs(currAngle - m_nAngle) < 10)
            {
                uiBehaviour.m_Base.CachedTransform.localEulerAngles = new Vector3(0, 0, m_nAngle);
            }
            else
            {
                // LerpAngle takes the shortest way round and moves a fraction of the remaining arc
                // each frame. For example, at 60 fps the factor is about 10 × 0.0167 ≈ 0.17.
                // Unscaled time keeps the flip moving even when the time scale is changed.
                float deltaAngle = Mathf.LerpAngle(currAngle, m_nAngle, Time.unscaledDeltaTime * 10f);
                uiBehaviour.m_Base.CachedTransform.localEulerAngles = new Vector3(0, 0, deltaAngle);
            }

            // Each piece's world rotation is set back to zero, which cancels the base's spin so
            // the pieces themselves stay upright.
            for (int i = 0; i < Singleton<HexagonSet>.singleton.ListHexagon.Count; i++)
            {
                Client.Scene.HexagonItem hex = Singleton<HexagonSet>.singleton.ListHexagon[i];
                hex.TransformCached.eulerAngles = Vector3.zero;
            }

            // The back key pauses only after the tutorial is finished, and only when the top bar
            // or the step-limit bar shows an active pause button and reports CanPause.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    if (Singleton<TutorialManager>.singleton.IsTutorialFinished)
                    {
                        if (UICommon.DlgBase<DlgTop, DlgTopBehaviour>.singleton.uiBehaviour.m_Button_Pause.CachedGameObject.activeInHierarchy && UICommon.DlgBase<DlgTop, DlgTopBehaviour>.singleton.CanPause
                                ||
                            UICommon.DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.uiBehaviour.m_Button_Pause.CachedGameObject.activeInHierarchy && UICommon.DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.CanPause)
                        {
                            UICommon.DlgBase<DlgPause, DlgPauseBehaviour>.singleton.SetVisible(true);
                            Singleton<norroliaClient.Platform.PluginToolWrapper>.singleton.LogBehaviour(6, "");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wires the drag mask, the tool-use mask, the four buttons and the two cancel masks to
        /// their handlers.
        /// </summary>
        public override void RegisterEvent()
        {
            uiBehaviour.m_Group_Mask.RegisterDragEventHandler(OnGroupMaskDrag);
            uiBehaviour.m_Group_Mask.RegisterPressDownEventHandler(OnGroupMaskPressDown);
            uiBehaviour.m_Group_Mask.RegisterDragReleaseEventHandler(OnGroupMaskDragRelease);
            uiBehaviour.m_Group_Mask.RegisterClickEventHandler(OnGroupMaskMaskClick);

            uiBehaviour.m_FullScreen_ItemUse.RegisterClickEventHandler(OnGroupFullMaskClick);

            uiBehaviour.m_Button_ReSpawn.RegisterClickEventHandler(OnButtonReSpawnClick);
            uiBehaviour.m_Button_ChgClr.RegisterClickEventHandler(OnButtonChgCLRClick);
            uiBehaviour.m_Button_Destroy.RegisterClickEventHandler(OnButtonDestroyClick);
            uiBehaviour.m_Button_Switch.RegisterClickEventHandler(OnButtonSwitchClick);

            // Both cancel masks share one handler that leaves tool mode.
            uiBehaviour.m_ButtonMask.RegisterClickEventHandler(OnResetItemClick);
            uiBehaviour.m_ButtonMask2.RegisterClickEventHandler(OnResetItemClick);
        }

        /// <summary>
        /// Leaves tool mode: it hides the full-screen mask and tips, clears the scene's tool node,
        /// sets the tool type back to none and resets the switch state.
        /// </summary>
        private bool OnResetItemClick(UICommon.IXUIButton iXUIButton)
        {
            SetFullMaskEnable(false);

            DlgController.singleton.ResetRightBottom();

            Singleton<Client.Scene.SceneManager>.singleton.ResetToolUseNode();
            Singleton<Client.GameMain.GameToolManager>.singleton.SetCurrentType(Client.GameMain.GameToolManager.GameToolType.kNone);

            SwitchEnable = true;
            // Step 1 of the switch tool means a begin node was already picked. Its piece is moved
            // back onto its own cell position and unit scale, so a half-done swap does not leave
            // it displaced.
            if (SwitchStep == 1)
            {
                Singleton<Client.GameMain.GameToolManager>.singleton.BeginNode.hexagonItem.TransformCached.localPosition = global::Common.Hexagon.GetHex3DPos(Singleton<Client.GameMain.GameToolManager>.singleton.BeginNode.Pos, Space.Self);
                Singleton<Client.GameMain.GameToolManager>.singleton.BeginNode.hexagonItem.TransformCached.localScale = new Vector3(1f, 1f, 1f);
            }
            SwitchStep = 0;
            Singleton<Client.Scene.HexagonHoverManager>.singleton.Clear();


            // The return value is false here, unlike most other handlers, which return true.
            return false;
        }

        /// <summary>
        /// Discards the current pieces and spawns new ones if the player has enough gold; otherwise
        /// it shows the not-enough-gold tip for one second. CallReSpawn invokes it with a null
        /// button.
        /// </summary>
        private bool OnButtonReSpawnClick(UICommon.IXUIButton uiButton)
        {
            // On a first game start, the time of the first respawn click is logged once, guarded
            // by a PlayerPrefs flag that is then cleared.
            if (norroliaClient.UserOptions.Singleton.IsFirstStartGame)
            {
                if (UnityEngine.PlayerPrefs.GetInt("IsFirstClickReSpawn", 1) == 1)
                {
                    Singleton<StatisticEvent>.singleton.Event("TimeFirstUseGarbageProp", null, (int)Time.time);
                }
                UnityEngine.PlayerPrefs.SetInt("IsFirstClickReSpawn", 0);
            }

            uint consume = CalculateReSpawnPrice();
            // The price is computed from the count before it is increased. For example, with A=10
            // and B=5, the first use costs 10 and the second costs 15.
            if (Singleton<Client.GameMain.PlayerRole>.singleton.Gold >= consume)
            {
                // The flag stays false while RespawnAnim runs, so repeated taps during the 0.4 s
                // animation are ignored before any gold is taken.
                if (!m_bRespawnEnable)
                    return false;
                m_bRespawnEnable = false;
                Singleton<Client.GameMain.PlayerRole>.singleton.Gold -= consume;

                ReSpawnCount++;
                // RespawnAnim is run through the game entry object's coroutine runner.
                UnityGameEntry.Instance.StartCoroutine(RespawnAnim());

                Singleton<PluginToolWrapper>.singleton.UmengEvent("UseGarbageCan");
                Singleton<StatisticEvent>.singleton.UseItem("Respawn", 1, consume);
            }
            else
            {
                uiBehaviour.m_Label_ToolUse.SetText(MultiLanguageMgr.GetText("NotEnoughGold"));
                UnityGameEntry.Instance.StartCoroutine(SetNoTips());
            }

            return true;
        }

        /// <summary>
        /// Starts the change-colour tool: after the stock/gold check it shows the tip and the
        /// full-screen mask, sets the tool type and highlights every board node.
        /// </summary>
        private bool OnButtonChgCLRClick(UICommon.IXUIButton uiButton)
        {
            if (Singleton<MergeShowController>.singleton.IsMergeShowing)//数字大屏的时候按钮不可按
                return true;
            // SetItemsPrice and RefreshItemsNumber show id 101 on the change-colour labels, 102 on
            // clear-one and 103 on switch-position.
            int id = 101;
            if (!CheckCanUseItem(id))
                return false;
            uiBehaviour.m_ItemChangeColorTip.SetVisible(true);
            uiBehaviour.m_Label_ToolUse.SetText("");
            uiBehaviour.m_FullScreen_ItemUse.SetVisible(true);
            // No gold or stock is taken here; the check above only decides whether the tool mode
            // may open.
            Singleton<GameToolManager>.singleton.SetCurrentType(GameToolManager.GameToolType.kChgCLR);
            uiBehaviour.m_ItemMask.SetVisible(true);
            SetAllHexagonNodesSelected(true);

            return true;
        }

        /// <summary>
        /// Starts the single-clear tool in the same way as the change-colour tool, using item 102.
        /// </summary>
        private bool OnButtonDestroyClick(UICommon.IXUIButton uiButton)
        {
            if (Singleton<MergeShowController>.singleton.IsMergeShowing)//数字大屏的时候按钮不可按
                return true;
            int id = 102;
            if (!CheckCanUseItem(id))
                return false;
            uiBehaviour.m_ItemClearOneTip.SetVisible(true);
            uiBehaviour.m_Label_ToolUse.SetText("");
            uiBehaviour.m_FullScreen_ItemUse.SetVisible(true);
            Singleton<GameToolManager>.singleton.SetCurrentType(GameToolManager.GameToolType.kDesSingle);
            uiBehaviour.m_ItemMask.SetVisible(true);
            SetAllHexagonNodesSelected(true);
            return true;
        }

        /// <summary>
        /// Starts the switch-position tool with item 103 and also resets the two-step switch state
        /// to step 0 with selection enabled.
        /// </summary>
        private bool OnButtonSwitchClick(UICommon.IXUIButton uiButton)
        {
            if (Singleton<MergeShowController>.singleton.IsMergeShowing)//数字大屏的时候按钮不可按
                return true;
            int id = 103;
            if (!CheckCanUseItem(id))
                return false;
            uiBehaviour.m_ItemSwitchPositionTip.SetVisible(true);
            uiBehaviour.m_Label_ToolUse.SetText("");
            uiBehaviour.m_FullScreen_ItemUse.SetVisible(true);
            Singleton<GameToolManager>.singleton.SetCurrentType(GameToolManager.GameToolType.kSwitch);
            uiBehaviour.m_ItemMask.SetVisible(true);
            SetAllHexagonNodesSelected(true);
            SwitchEnable = true;
            SwitchStep = 0;
            return true;
        }

        /// <summary>
        /// Moves the piece base with the finger and passes the world position to OperationManager.
        /// </summary>
        private bool OnGroupMaskDrag(UICommon.IXUIObject uiObject, Vector2 delta)
        {
            // && binds tighter than ||, so input is blocked in tutorial step 3, and in step 4
            // while delayForSafety is false.
            if (Singleton<TutorialManager>.singleton.TutorialStep == 4
                    && !Singleton<TutorialManager>.singleton.delayForSafety ||
                    Singleton<TutorialManager>.singleton.TutorialStep == 3)
            {
                return true;
            }

            if (m_bFirstDrag)
            {
                Singleton<AudioManager>.singleton.Play(Singleton<ConfigMgr>.singleton.Music_DragItemBegin);
                m_bFirstDrag = false;
            }

            // The piece is lifted above the touch by 10% of the screen height, so the finger does
            // not cover it. On a 1920-pixel-high screen that is 192 pixels.
            float dis = UnityEngine.Screen.height * 0.1f;
            Vector2 pos = UIManager.singleton.CurrentTouch.Pos;
            pos.y += dis;
            Vector3 vpos = UIManager.singleton.UICamera.ScreenToWorldPoint(pos);
            vpos.z = 0;
            uiBehaviour.m_Base.CachedTransform.position = vpos;
            Vector3 localpos = uiBehaviour.m_Base.CachedTransform.localPosition;
            // After the world position is set, the local depth is fixed at -5 so the dragged base
            // sits at a constant z.
            localpos.z = -5;
            uiBehaviour.m_Base.CachedTransform.localPosition = localpos;
            Singleton<OperationManager>.singleton.OnDrag(vpos);

            return true;
        }

        /// <summary>
        /// When the drag ends, the base goes back to its origin. If OperationManager holds target
        /// cells, the pieces are placed, a new set is spawned and the step count advances.
        /// </summary>
        private bool OnGroupMaskDragRelease(UICommon.IXUIObject uiObject)
        {
            if (Singleton<TutorialManager>.singleton.TutorialStep == 4
                    && !Singleton<TutorialManager>.singleton.delayForSafety ||
                    Singleton<TutorialManager>.singleton.TutorialStep == 3)
            {
                return true;
            }

            m_bFirstDrag = true;

            uiBehaviour.m_Base.CachedTransform.localPosition = Vector3.zero;
            // An empty position list means there is no placement; the pieces stay in the base at
            // its origin.
            if (Singleton<OperationManager>.singleton.ListHexagonPos.Count > 0)
            {
                List<Client.Scene.HexagonNode> listNode = new List<Client.Scene.HexagonNode>();
                // Pieces and cells are paired by index up to the shorter of the two lists. For
                // example, 3 pieces and 2 cells place only the first two pieces.
                for (int i = 0; i < Singleton<HexagonSet>.singleton.ListHexagon.Count && i < Singleton<OperationManager>.singleton.ListHexagonPos.Count; i++)
                {
                    Client.Scene.HexagonItem tmpItem = Singleton<HexagonSet>.singleton.ListHexagon[i];
                    global::Common.CVector3 cPos = Singleton<OperationManager>.singleton.ListHexagonPos[i];
                    Client.Scene.HexagonNode node = new Client.Scene.HexagonNode(tmpItem.Level, cPos, tmpItem, Client.Scene.EnumBombletType.eBombletType_Undefined, Client.Scene.EnumBombletDir.eBombletDir_Undefined);
                    listNode.Add(node);
                }
                // Score entries are cleared before AddHexagon, so only scores from this placement
                // are collected.
                Singleton<ScoreManager>.singleton.ClearScoreList();
                Singleton<Client.Scene.SceneManager>.singleton.AddHexagon(listNode);
                // The set is emptied before the tutorial transitions and before Spawn fills it
                // with new pieces.
                Singleton<HexagonSet>.singleton.ListHexagon.Clear();
                if (Singleton<TutorialManager>.singleton.TutorialStep == 1)
                {
                    Singleton<TutorialManager>.singleton.StepOneToTwo();
                }
                else if (Singleton<TutorialManager>.singleton.TutorialStep == 4)
                {
                    Singleton<TutorialManager>.singleton.StepFourToFive();
                }
                Singleton<HexagonSet>.singleton.Spawn(false);

                Singleton<GameLogicManager>.singleton.OnEachStepFinish();

                Singleton<PluginToolWrapper>.singleton.LogBehaviour(5, "");
                // Once tutorial step 5 has reached tip sequence 5, the next tutorial step is
                // chosen by comparing the score against 370.
                if (Singleton<TutorialManager>.singleton.TutorialStep == 5 && !(Singleton<TutorialManager>.singleton.TipSequence < 5))
                {
                    if (Singleton<PlayerRole>.singleton.Score >= 370)
                    {
                        Singleton<TutorialManager>.singleton.StepFiveNextNextGood();
                    }
                    else
                    {
                        Singleton<TutorialManager>.singleton.StepFiveNextNextBad();
                    }
                }

                // The persistent step counter goes up only when pieces were actually placed.
                norroliaClient.UserOptions.Singleton.Step++;
            }

            // The drag-end sound is skipped when the placement caused a merge.
            if (!Singleton<Scene.SceneManager>.singleton.Merged)
            {
                Singleton<AudioManager>.singleton.Play(Singleton<ConfigMgr>.singleton.Music_DragItemEnd);
            }
            Singleton<OperationManager>.singleton.OnDragRelease();

            return true;
        }

        /// <summary>
        /// On touch down, each current piece gets OnDrag. Tutorial step 3, and step 4 before the
        /// direction has been changed, block it.
        /// </summary>
        private bool OnGroupMaskPressDown(UICommon.IXUIObject uiObject)
        {
            if (Singleton<TutorialManager>.singleton.TutorialStep == 4
                && !Singleton<TutorialManager>.singleton.HaveChangedDirection||
                Singleton<TutorialManager>.singleton.TutorialStep == 3)
            {
                return true;
            }

            for (int i = 0; i < Singleton<HexagonSet>.singleton.ListHexagon.Count; i++)
            {
                Singleton<HexagonSet>.singleton.ListHexagon[i].OnDrag();
            }

            return true;
        }

        /// <summary>
        /// A tap on the piece area flips the set's direction and adds 180 degrees to the target
        /// angle.
        /// </summary>
        private bool OnGroupMaskMaskClick(UICommon.IXUIObject uiObject)
        {

            // This blocks every tutorial step below 4, and step 4 once the direction has already
            // changed, so in step 4 the player can only do the one required flip.
            if (Singleton<TutorialManager>.singleton.TutorialStep <= 4 
                &&(Singleton<TutorialManager>.singleton.HaveChangedDirection || Singleton<TutorialManager>.singleton.TutorialStep < 4))
            {
                return true;
            }

            // A set of zero or one piece has nothing to flip.
            if(Singleton<HexagonSet>.singleton.ListHexagon.Count <= 1)
            {
                return true;
            }

            Singleton<PluginToolWrapper>.singleton.LogBehaviour(3, "");

            Singleton<AudioManager>.singleton.Play(Singleton<ConfigMgr>.singleton.Music_Switch);

            Singleton<HexagonSet>.singleton.IsDirectReverse = !Singleton<HexagonSet>.singleton.IsDirectReverse;

            // With the wrap below, the target goes 0, 180, 360, then 540 becomes 180, and after
            // that it keeps alternating between 360 and 180.
            m_nAngle += 180;

            if(m_nAngle > 360)
            {
                m_nAngle -= 360;
            }

            if (Singleton<TutorialManager>.singleton.TutorialStep == 4)
            {
                if (!Singleton<TutorialManager>.singleton.HaveChangedDirection)
                {
                    Singleton<TutorialManager>.singleton.OnFinishChangedDirection();
                }
            }

            return true;
        }

        /// <summary>
        /// Handles a tap while a tool is active: it resolves the tapped cell and lets
        /// GameToolManager apply the tool.
        /// </summary>
        private bool OnGroupFullMaskClick(UICommon.IXUIObject uiObject)
        {
            // In switch mode, a tap is ignored while SwitchEnable is false.
            if(Singleton<GameToolManager>.singleton.CurrentType == GameToolManager.GameToolType.kSwitch)
            {
                if(!SwitchEnable)
                {
                    return false;
                }
            }

            // The tool is applied when the tap hits a valid cell and either a tool node is set or
            // the switch tool is at step 1. SetSceneSelect may be evaluated twice for the same
            // touch.
            if(SetSceneSelect() && Singleton<Scene.SceneManager>.singleton.NodeToolUsed != null)
            {
                Singleton<GameToolManager>.singleton.HandleToolUse();
            }
            else if(SetSceneSelect() && Singleton<Scene.SceneManager>.singleton.NodeToolUsed == null && SwitchStep == 1)
            {
                Singleton<GameToolManager>.singleton.HandleToolUse();
            }

            return true;
            
        }

        /// <summary>
        /// Fills the three gold-price labels from each item's data record.
        /// </summary>
        private void SetItemsPrice()
        {
            uiBehaviour.m_LabelChangeColorGoldNeed.SetText(Singleton<ItemManager>.singleton.GetItemInfo(101).dataItem.Gold.ToString());
            uiBehaviour.m_LabelClearOneGoldNeed.SetText(Singleton<ItemManager>.singleton.GetItemInfo(102).dataItem.Gold.ToString());
            uiBehaviour.m_LabelSwitchPositionGoldNeed.SetText(Singleton<ItemManager>.singleton.GetItemInfo(103).dataItem.Gold.ToString());
        }
        /// <summary>
        /// For each item, shows its owned count when it has stock, or its gold price when the count
        /// is zero or less.
        /// </summary>
        public void RefreshItemsNumber()
        {
            if(Singleton<ItemManager>.singleton.GetItemInfo(101).number <= 0)
            {
                uiBehaviour.m_ItemChangeColorGoldNeed.SetVisible(true);
                uiBehaviour.m_ItemChangeColorNum.SetVisible(false);
            }
            else
            {
                uiBehaviour.m_ItemChangeColorGoldNeed.SetVisible(false);
                uiBehaviour.m_ItemChangeColorNum.SetVisible(true);
                uiBehaviour.m_LabelChangeColorNum.SetText(Singleton<ItemManager>.singleton.GetItemInfo(101).number.ToString());
            }

            if (Singleton<ItemManager>.singleton.GetItemInfo(102).number <= 0)
            {
                uiBehaviour.m_ItemClearOneGoldNeed.SetVisible(true);
                uiBehaviour.m_ItemClearOneNum.SetVisible(false);
            }
            else
            {
                uiBehaviour.m_ItemClearOneGoldNeed.SetVisible(false);
                uiBehaviour.m_ItemClearOneNum.SetVisible(true);
                uiBehaviour.m_LabelClearOneNum.SetText(Singleton<ItemManager>.singleton.GetItemInfo(102).number.ToString());
            }

            if (Singleton<ItemManager>.singleton.GetItemInfo(103).number <= 0)
            {
                uiBehaviour.m_ItemSwitchPositionGoldNeed.SetVisible(true);
                uiBehaviour.m_ItemSwitchPositionNum.SetVisible(false);
            }
            else
            {
                uiBehaviour.m_ItemSwitchPositionGoldNeed.SetVisible(false);
                uiBehaviour.m_ItemSwitchPositionNum.SetVisible(true);
                uiBehaviour.m_LabelSwitchPositionNum.SetText(Singleton<ItemManager>.singleton.GetItemInfo(103).number.ToString());
            }

            
        }

        /// <summary>
        /// Resets the bottom-right item area: the item panel is shown only in tool game mode, all
        /// tips and the item mask are hidden, and board highlighting is turned off.
        /// </summary>
        public void ResetRightBottom()
        {
            // The tool-use label is cleared only when the panel is shown.
            if (Singleton<GameLogicManager>.singleton.GameMode == Client.Common.EnumGameModeType.eMode_Tool)
            {
                uiBehaviour.m_Items.SetVisible(true);
                uiBehaviour.m_Label_ToolUse.SetText("");
            }
            else
            {
                uiBehaviour.m_Items.SetVisible(false);
            }
            
            uiBehaviour.m_ItemMask.SetVisible(false);
            uiBehaviour.m_ItemSwitchPositionTip.SetVisible(false);
            uiBehaviour.m_ItemClearOneTip.SetVisible(false);
            uiBehaviour.m_ItemChangeColorTip.SetVisible(false);
            SetAllHexagonNodesSelected(false);
        }

        /// <summary>
        /// This flag reflects the last call to SetAllHexagonNodesSelected.
        /// </summary>
        public bool HasSetAllNodeSelected { get { return m_bHasSetAllNodeSelected; } }
        public bool SwitchEnable { get { return m_bSwitchEnable; } set{ m_bSwitchEnable = value;}}
        /// <summary>
        /// Two-step switch state shared with the tool flow; 0 means nothing is picked yet and 1
        /// means a begin node is held.
        /// </summary>
        public ushort SwitchStep { get { return m_unSwitchStep; } set { m_unSwitchStep = value; } }
        public global::Common.CVector3 SelectCPos { get { return m_SelectCPos; } set { m_SelectCPos = value; } }
        public uint ReSpawnCount { get { return m_unReSpawnCount; } set { m_unReSpawnCount = value; } }
        /// <summary>
        /// Turns the selection highlight on or off on every board node that has one and records the
        /// flag.
        /// </summary>
        public void SetAllHexagonNodesSelected(bool bSelected)
        {
            m_bHasSetAllNodeSelected = bSelected;
            List<Client.Scene.HexagonNode> listNode = Singleton<Scene.SceneManager>.singleton.GetAllHexagonNodes();
            for (int i = 0; i < listNode.Count; i++)
            {
                GameObject go = listNode[i].hexagonItem.GameObjectSelected;
                if (null != go)
                {
                    go.SetActive(bSelected);
                }
            }
        }

        /// <summary>
        /// Lets other code trigger a respawn with the same gold check and guard as the button.
        /// </summary>
        public void CallReSpawn()
        {
            OnButtonReSpawnClick(null);
        }
        /// <summary>
        /// Shows a "+score" popup at the given world position, converted into the dialog's local
        /// space.
        /// </summary>
        public void ShowAddScore(uint score, Vector3 worldPos)
        {
            // Turning the label off before turning it on makes an already visible popup go through
            // a fresh enable, so components that react to enabling run again.
            if (uiBehaviour.m_Lbl_AddScore.CachedGameObject.activeSelf)
                uiBehaviour.m_Lbl_AddScore.CachedGameObject.SetActive(false);
            uiBehaviour.m_Lbl_AddScore.CachedGameObject.SetActive(true);

            uiBehaviour.m_Lbl_AddScore.SetText("+" + score);

            // The depth is taken from m_Obj_AddScore, so only x and y follow the world point.
            Vector3 localPos = uiBehaviour.CachedTransform.InverseTransformPoint(worldPos);
            localPos.z = uiBehaviour.m_Obj_AddScore.CachedTransform.localPosition.z;
            uiBehaviour.m_Location_AddScore.CachedGameObject.transform.localPosition = localPos;
        }

        /// <summary>
        /// Plays the discard animation, then refreshes the price, spawns a new set and re-opens the
        /// respawn button after 0.4 s.
        /// </summary>
        private IEnumerator RespawnAnim()
        {
            Singleton<norroliaClient.Audio.AudioManager>.singleton.Play("item_garbage_click");

            // The entry point is converted into the base's local space, because the pieces are
            // tweened in their parent's coordinates.
            Vector3 worldPos = m_Obj_ResEntry.transform.position;
            Vector3 localPos = uiBehaviour.m_Base.CachedTransform.InverseTransformPoint(worldPos);

            // Each piece flies to the entry and shrinks to zero over 0.2 s, which finishes before
            // the 0.4 s wait ends.
            foreach (Client.Scene.HexagonItem h in Singleton<HexagonSet>.singleton.ListHexagon)
            {
                UIManager.singleton.BeginTweenPosition(h.GameObjectCached, 0.2f, localPos);
                UIManager.singleton.BeginTweenScale(h.GameObjectCached, 0.2f, Vector3.zero);
            }

            m_sAnim_ReSpawn.SetAnim("lajitong");

            // WaitForSeconds uses scaled game time.
            yield return new WaitForSeconds(0.4f);

            uiBehaviour.m_Label_GoldNeed.SetText(CalculateReSpawnPrice().ToString());

            Singleton<HexagonSet>.singleton.Spawn(false);

            // Clears the guard set by OnButtonReSpawnClick.
            m_bRespawnEnable = true;
        }


        /// <summary>
        /// Shows or hides the item effects and the respawn glow; the glow is skipped if it was not
        /// found.
        /// </summary>
        public void SetllItemsEffectActive(bool bActive)
        {
            uiBehaviour.m_ItemEffects.SetVisible(bActive);
            if (null != m_gameObectRespawnEffect)
            {
                m_gameObectRespawnEffect.SetActive(bActive);
            }
        }
        /// <summary>
        /// Plays the garbage-can clip in a loop until StopPlayGarbageAnimation resets it.
        /// </summary>
        public void LoopPlaybackGarbageAnimation()
        {
            m_sAnim_ReSpawn.SetAnim("lajitong", true);
        }

        public void StopPlayGarbageAnimation()
        {
            m_sAnim_ReSpawn.ResetAnim();
        }


        /// <summary>
        /// Passes when the item is in stock, or when the player's gold covers its price; nothing is
        /// deducted here.
        /// </summary>
        private bool CheckCanUseItem(int itemId)
        {
            Item item = Singleton<ItemManager>.singleton.GetItemInfo(itemId);

            if (item.number <= 0)
            {
                // For example, 50 gold against a price of 80 gives -30, so the tip is shown and
                // the check fails.
                int payGold = (int)Singleton<PlayerRole>.singleton.Gold - Singleton<ItemManager>.singleton.GetItemInfo(itemId).dataItem.Gold;
                if (payGold < 0)
                {
                    uiBehaviour.m_Label_ToolUse.SetText(MultiLanguageMgr.GetText("NotEnoughGold"));
                    UnityGameEntry.Instance.StartCoroutine(SetNoTips());
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Clears the tool tip after one second of scaled time.
        /// </summary>
        private IEnumerator SetNoTips()
        {
            yield return new WaitForSeconds(1f);
            uiBehaviour.m_Label_ToolUse.SetText("");
        }
        /// <summary>
        /// Turns the current touch into a board cell index and registers it as the tool node when
        /// it lies within 3 on every axis.
        /// </summary>
        private bool SetSceneSelect()
        {
            Vector2 pressPos = UIManager.singleton.CurrentTouch.Pos;
            Vector3 vpos = UIManager.singleton.UICamera.ScreenToWorldPoint(pressPos);
            int x = 0, y = 0;
            if(global::Common.Hexagon.GetHexIndexByPos(new Vector2(vpos.x, vpos.y), out x, out y))
            {
                m_SelectCPos = new global::Common.CVector3(x, y);
                // m_SelectCPos is already overwritten when a cell outside the range is rejected
                // here.
                if(Mathf.Abs(m_SelectCPos.m_nX) > 3 || Mathf.Abs(m_SelectCPos.m_nY) > 3 || Mathf.Abs(m_SelectCPos.m_nU) > 3)
                {
                    return false;
                }
                Singleton<Client.Scene.SceneManager>.singleton.SetToolHexagonNode(m_SelectCPos);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows or hides the full-screen mask that catches tool taps.
        /// </summary>
        public void SetFullMaskEnable(bool enable)
        {
            uiBehaviour.m_FullScreen_ItemUse.SetVisible(enable);
        }

        /// <summary>
        /// Respawn price = A + ReSpawnCount × B, with A and B read as integers from the config
        /// table.
        /// </summary>
        private uint CalculateReSpawnPrice()
        {
            int A = 0;
            int B = 0;
            if (int.TryParse(DataConfigManager.Instance.GetDataById("GarBageCanPriceParameterA").Value, out A) &&
                int.TryParse(DataConfigManager.Instance.GetDataById("GarBageCanPriceParameterB").Value, out B))
            {
                // uint times int is computed as long in C#, and the sum is then cast to uint.
                return (uint)(A + (uint)ReSpawnCount * B);
            }

            // If either parameter is missing or not a number, the error is logged and a fixed
            // fallback price is returned.
            UnityEngine.Debug.LogError("when call CalculateBuyStepGold(), Get the a and b Faied");
            return 88;
        }
        private UnityEngine.Animation m_Anim_ReSpawn = null;

        /// <summary>
        /// Set back to true on every drag release, so the drag-begin sound plays once per drag.
        /// </summary>
        private bool m_bFirstDrag = true;
        /// <summary>
        /// Gate for switch-tool taps, checked in OnGroupFullMaskClick.
        /// </summary>
        private bool m_bSwitchEnable = false;
        private ushort m_unSwitchStep = 0;
        private global::Common.CVector3 m_SelectCPos = new global::Common.CVector3();
        /// <summary>
        /// Backing field for HasSetAllNodeSelected.
        /// </summary>
        private bool m_bHasSetAllNodeSelected = false;

        /// <summary>
        /// False while a respawn animation is running.
        /// </summary>
        private bool m_bRespawnEnable = true;
        #endregion

        /// <summary>
        /// Spine animation under the respawn button, used for the garbage-can clip.
        /// </summary>
        private global::Effect.SpineAnimBaseBehaviour m_sAnim_ReSpawn = null;
        /// <summary>
        /// Target point for discarded pieces. Init creates it under the button if the lookup gives
        /// null.
        /// </summary>
        private GameObject m_Obj_ResEntry = null;
        /// <summary>
        /// Optional glow shown with the item effects.
        /// </summary>
        private GameObject m_gameObectRespawnEffect = null;

    }














}
