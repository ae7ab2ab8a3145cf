/*
 * Applies the three board tools. A caller picks the tool with SetCurrentType, the scene holds the
 * target in SceneManager.NodeToolUsed, and HandleToolUse runs the matching handler. Change-colour
 * replaces the target's hexagon with one of a different level; destroy-single removes the target
 * after a short effect; switch takes two calls, lifting a first hexagon and then swapping it with
 * a second one or moving it to an empty cell. Each handler pays by using one owned item or,
 * failing that, by taking the item's gold price, and resets the tool node and sets the tool type
 * back to kNone when it finishes.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Client.UI;
using Client.UI.UICommon;
using Client.Scene;
using Client.Common;
using Client.Logic;
using Common;

namespace Client.GameMain
{
    public class GameToolManager : Singleton<GameToolManager>
    {
        public enum GameToolType
        {
            kNone = 0,
            kChgCLR = 1,
            kDesSingle = 2,
            kSwitch = 3,
        }

        /// <summary>
        /// Set from outside through SetCurrentType and set back to kNone when a tool finishes;
        /// HandleToolUse logs an error while it is kNone.
        /// </summary>
        GameToolType current_type_ = GameToolType.kNone;
        public GameToolType CurrentType { get { return current_type_; } }

        /// <summary>
        /// BeginNode and EndNode hold the switch tool's source and target between its two steps.
        /// </summary>
        HexagonNode m_BeginNode;
        internal HexagonNode BeginNode { get { return m_BeginNode; } set { m_BeginNode = value; } }
        HexagonNode m_EndNode;
        internal HexagonNode EndNode { get { return m_EndNode; } set { m_EndNode = value; } }

        public void HandleToolUse()
        {
            switch (current_type_) {
                case GameToolType.kDesSingle:
                    OnDestroySingle();
                    break;
                case GameToolType.kChgCLR:
                    OnChangeColor();
                    break;
                case GameToolType.kSwitch:
                    OnSwitch();
                    break;
                default:
                    Debug.LogError("GameToolType is wrong");
                    break;
            }
        }

        void OnSwitch()
        {
            if (current_type_ != GameToolType.kSwitch) return;

            // DlgController.SwitchStep drives the two-step switch: step 0 takes the tapped node as
            // BeginNode and lifts it, and step 1 starts the swap coroutine. SwitchEnable is false
            // while step 0 runs and true again once it is done.
            if (DlgController.singleton.SwitchStep == 0) {
                DlgController.singleton.SwitchEnable = false;
                BeginNode = SceneManager.singleton.NodeToolUsed;
                // Lifting scales the item to 1.3 and moves it by (0, 12, -20); DelaySwitch
                // subtracts the same offset to set it down, so the two values must stay equal.
                UIManager.singleton.BeginTweenScale(BeginNode.hexagonItem.GameObjectCached , 0.1f, new Vector3(1.3f, 1.3f, 1.3f));
                UIManager.singleton.BeginTweenPosition(BeginNode.hexagonItem.GameObjectCached , 0.1f, BeginNode.hexagonItem.TransformCached.localPosition + new Vector3(0, 12, -20));
                HexagonHoverManager.singleton.ShowTheFirstHover(BeginNode);
                DlgController.singleton.SwitchStep = 1;
                DlgController.singleton.SwitchEnable = true;
                DlgController.singleton.SetAllHexagonNodesSelected(false);
            } else if (DlgController.singleton.SwitchStep == 1) {
                UnityGameEntry.Instance.StartCoroutine(DelaySwitch());
            }
        }

        /// <summary>
        /// Spread over several tweens and waits; SwitchEnable stays false for the whole coroutine
        /// and is set true only at its end, after SwitchStep returns to 0.
        /// </summary>
        IEnumerator DelaySwitch()
        {
            DlgController.singleton.SwitchEnable = false;
            DlgController.singleton.uiBehaviour.m_ItemSwitchPositionTip.SetVisible (false);

            if (SceneManager.singleton.NodeToolUsed != null) {
                EndNode = SceneManager.singleton.NodeToolUsed;
                //如果点击的是自己
                if (EndNode == BeginNode) {
                    UIManager.singleton.BeginTweenPosition(EndNode.hexagonItem.GameObjectCached, 0.1f, EndNode.hexagonItem.TransformCached.localPosition - new Vector3(0, 12, -20));
                    UIManager.singleton.BeginTweenScale(EndNode.hexagonItem.GameObjectCached, 0.1f, new Vector3(1f, 1f, 1f));
                }
                else {
                    // If no owned switch item can be used, the item's gold price is taken instead;
                    // for example, 100 gold with a price of 30 leaves 70.
                    if (!ItemManager.singleton.UseItem((int)EItemID.ITEM_SWITCH, 1)) {
                        int gold = (int)PlayerRole.singleton.Gold - ItemManager.singleton.GetItemInfo((int)EItemID.ITEM_SWITCH).dataItem.Gold;
                        PlayerRole.singleton.Gold = (uint)(gold);
                    }
                    // beginPos is BeginNode's resting spot, found by taking the lift offset off
                    // its current lifted position; endPos is the target's resting spot, read
                    // before the target is lifted.
                    Vector3 beginPos = BeginNode.hexagonItem.TransformCached.localPosition - new Vector3(0, 12, -20);
                    Vector3 endPos = EndNode.hexagonItem.TransformCached.localPosition;

                    UIManager.singleton.BeginTweenScale(EndNode.hexagonItem.GameObjectCached, 0.1f, new Vector3(1.3f, 1.3f, 1.3f));
                    UIManager.singleton.BeginTweenPosition(EndNode.hexagonItem.GameObjectCached, 0.1f, endPos + new Vector3(0, 12, -20));
                    yield return new WaitForSeconds(0.2f);
                    HexagonHoverManager.singleton.ShowTheFirstHover(EndNode);
                    
                    Singleton<norroliaClient.Audio.AudioManager>.singleton.Play("item_switch_release");
                    // Both items trade places at raised height over 0.2 s, then each is lowered
                    // onto the other's resting spot and scaled back to 1.
                    UIManager.singleton.BeginTweenPosition(BeginNode.hexagonItem.GameObjectCached, 0.2f, endPos + new Vector3(0, 12, -20));
                    UIManager.singleton.BeginTweenPosition(EndNode.hexagonItem.GameObjectCached, 0.2f, beginPos + new Vector3(0, 12, -20));
                    yield return new WaitForSeconds(0.2f);
                    UIManager.singleton.BeginTweenScale(EndNode.hexagonItem.GameObjectCached, 0.1f, new Vector3(1f, 1f, 1f));
                    UIManager.singleton.BeginTweenPosition(EndNode.hexagonItem.GameObjectCached, 0.1f, beginPos);
                    UIManager.singleton.BeginTweenScale(BeginNode.hexagonItem.GameObjectCached, 0.1f, new Vector3(1f, 1f, 1f));
                    UIManager.singleton.BeginTweenPosition(BeginNode.hexagonItem.GameObjectCached, 0.1f, endPos);
                    yield return new WaitForSeconds(0.1f);

                }
            }
            else {
                // A null NodeToolUsed means the second tap hit no hexagon; BeginNode then glides
                // to the cell at DlgController.SelectCPos and is lowered there.
                Singleton<norroliaClient.Audio.AudioManager>.singleton.Play("item_switch_release");
                Vector3 pos = Hexagon.GetHex3DPos(DlgController.singleton.SelectCPos, Space.Self);
                UIManager.singleton.BeginTweenPosition(BeginNode.hexagonItem.GameObjectCached, 0.2f, pos + new Vector3(0, 12, -20));
                yield return new WaitForSeconds(0.2f);
                UIManager.singleton.BeginTweenScale(BeginNode.hexagonItem.GameObjectCached, 0.1f, new Vector3(1f, 1f, 1f));
                UIManager.singleton.BeginTweenPosition(BeginNode.hexagonItem.GameObjectCached, 0.2f, pos);
                yield return new WaitForSeconds(0.1f);
            }

            // Every branch, including setting the same hexagon back down, ends here: the hover is
            // cleared, SceneManager.OnSwitch gets BeginNode and SelectCPos, and the tool state is
            // reset so the next switch starts at step 0.
            HexagonHoverManager.singleton.Clear();
            SceneManager.singleton.OnSwitch(BeginNode, DlgController.singleton.SelectCPos);

            DlgController.singleton.ResetRightBottom();
            DlgController.singleton.SetFullMaskEnable(false);

            SceneManager.singleton.ResetToolUseNode();
            current_type_ = GameToolType.kNone;

            DlgController.singleton.SwitchStep = 0;
            DlgController.singleton.SwitchEnable = true;
        }

        void OnChangeColor()
        {
            DlgController.singleton.uiBehaviour.m_ItemChangeColorTip.SetVisible(false);
            DlgController.singleton.SetAllHexagonNodesSelected(false);
            SceneManager scene_mgr = SceneManager.singleton;
            // With no target node the method returns early, leaving the tool type and the mask as
            // they are.
            if (scene_mgr.NodeToolUsed == null) return;

            Singleton<norroliaClient.Audio.AudioManager>.singleton.Play("item_colour_release");

            // new_lv starts equal to the current level, so at least one draw is made.
            // Random.Range(1, 7) returns 1 to 6, and drawing repeats until the value differs:
            // level 3 with draws of 3 and then 5 ends at 5.
            int new_lv = scene_mgr.NodeToolUsed.Level;
            for (; new_lv == scene_mgr.NodeToolUsed.Level; new_lv = UnityEngine.Random.Range(1, 7)) ;

            HexagonItem new_item = HexagonItemPool.CreateHexagonItem(new_lv);
            // The replacement node keeps the old node's position, bomblet type and bomblet
            // direction; only the level and the item change.
            HexagonNode new_node = new HexagonNode(new_item.Level, scene_mgr.NodeToolUsed.Pos, 
                new_item, scene_mgr.NodeToolUsed.BombletType, scene_mgr.NodeToolUsed.BombletDir);

            Vector3 pos = Hexagon.GetHex3DPos( scene_mgr.NodeToolUsed.Pos , Space.World);
            EffectPoolManager.singleton.PlayEffect("baozha_bbt", pos, Vector3.zero);

            // The old item goes back to the pool and the old node is removed before the new node
            // is added at the same position.
            HexagonItemPool.DeleteHexagonItem( scene_mgr.NodeToolUsed.hexagonItem);
            scene_mgr.Remove(new List<HexagonNode>() { scene_mgr.NodeToolUsed });
            scene_mgr.AddHexagon(new List<HexagonNode>() { new_node });

            // The tool state is reset before payment, so the early return below still leaves the
            // tool finished.
            DlgController.singleton.SetFullMaskEnable(false);
            DlgController.singleton.ResetRightBottom();
            SceneManager.singleton.ResetToolUseNode();
            current_type_ = GameToolType.kNone;            

            if (!ItemManager.singleton.UseItem((int)EItemID.ITEM_SPINEL, 1))
            {
                int gold = (int)PlayerRole.singleton.Gold - ItemManager.singleton.GetItemInfo((int)EItemID.ITEM_SPINEL).dataItem.Gold;
                // If the price exceeds the current gold, the method returns and gold is left
                // unchanged.
                if (gold < 0)
                {
                    return;
                }

                PlayerRole.singleton.Gold = (uint)(gold);
            }
        }

        void OnDestroySingle()
        {
            DlgController.singleton.uiBehaviour.m_ItemClearOneTip.SetVisible(false);
            DlgController.singleton.SetAllHexagonNodesSelected(false);
            Singleton<norroliaClient.Audio.AudioManager>.singleton.Play("item_destroy_release");

            HexagonNode node = SceneManager.singleton.NodeToolUsed;

            // The effect plays at once at the target's world position; the node itself is removed
            // only after the 0.3 s wait in DelayDestroySingle.
            Vector3 pos = Hexagon.GetHex3DPos(node.Pos, Space.World);
            EffectPoolManager.singleton.PlayEffect("ToolClear", pos, Vector3.zero);

            UnityGameEntry.Instance.StartCoroutine(DelayDestroySingle());

            // Payment happens right away, before the delayed removal has run.
            if (!ItemManager.singleton.UseItem((int)EItemID.ITEM_BULLDOZER, 1))
            {
                int gold = (int)PlayerRole.singleton.Gold - ItemManager.singleton.GetItemInfo((int)EItemID.ITEM_BULLDOZER).dataItem.Gold;
                if (gold < 0)
                    Debug.LogError("Gold is enough ,but can buy it");
                PlayerRole.singleton.Gold = (uint)( gold);
            }            
        }

        /// <summary>
        /// Reads NodeToolUsed again after the 0.3 s wait, so the target must still be set then; it
        /// is cleared with ResetToolUseNode only at the end of this coroutine.
        /// </summary>
        IEnumerator DelayDestroySingle()
        {
            yield return new WaitForSeconds(0.3f);
            HexagonNode node = SceneManager.singleton.NodeToolUsed;
            SceneManager.singleton.Remove(new List<HexagonNode>() { node });
            HexagonItemPool.DeleteHexagonItem(node.hexagonItem);            
            DlgController.singleton.SetFullMaskEnable(false);
            DlgController.singleton.ResetRightBottom();
            SceneManager.singleton.ResetToolUseNode();
            current_type_ = GameToolType.kNone;
        }
        /// <summary>
        /// Must be called before HandleToolUse; a type other than the three tools makes
        /// HandleToolUse log an error.
        /// </summary>
        public void SetCurrentType(GameToolType type) { current_type_ = type; }
    }
}
