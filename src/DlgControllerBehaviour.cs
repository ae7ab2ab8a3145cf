/*
 * Binds the widgets of the controller view to typed fields when DlgBase.Load calls Init, which
 * happens after the view is instantiated and before the dialog's own Init and RegisterEvent. From
 * then on the dialog reaches every widget through these fields. Each field is looked up by its
 * full path under the view root and cast to the interface its field declares. A missing node, or a
 * node whose widget is of another kind, is logged by its path and replaced with a blank widget
 * from WidgetFactory on a new node outside the view. Lookups are independent, so one miss does not
 * stop the others.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UILib.Export;
using Client.UI.ModuleSystem.UI;
using Client.UI.UICommon;
using Client.UI.Sound;
using Client.UI.Effect;
using Client.UI.AN;

/// <summary>
/// Binds the play controls: the drag mask, the group base and preview, the item-use mask, the
/// added-score popup, the garbage-can button, and the item panel with its prices, counts and
/// tips; every field is non-null after Init.
/// </summary>
public class DlgControllerBehaviour : DlgBehaviourBase
{
	/// <summary>
	/// Under Anchor_Bottom, next to Base, Preview and Label_ToolUse.
	/// </summary>
	public IXUIGroup m_Group_Mask = null;
	public IXUIGroup m_Base = null;
	public IXUIGroup m_Preview = null;
	/// <summary>
	/// Sits directly under the view root rather than under an anchor.
	/// </summary>
	public IXUIGroup m_FullScreen_ItemUse = null;
	/// <summary>
	/// Parent node of Obj_AddScore, which in turn holds Lbl_AddScore, so these three fields bind a
	/// chain three nodes deep.
	/// </summary>
	public IXUIGroup m_Location_AddScore = null;
	public IXUIGroup m_Obj_AddScore = null;
	public IXUILabel m_Lbl_AddScore = null;
	/// <summary>
	/// The only button under Anchor_BottomRight; Label_GoldNeed is its child.
	/// </summary>
	public IXUIButton m_Button_ReSpawn = null;
	public IXUILabel m_Label_GoldNeed = null;
	public IXUILabel m_Label_ToolUse = null;
	/// <summary>
	/// Parent of the three item buttons and of ItemEffects.
	/// </summary>
	public IXUIGroup m_Items = null;
	/// <summary>
	/// Each item button holds a GoldNeed group and a Num group, and each group holds one label;
	/// Button_Destroy and Button_Switch repeat this shape with ClearOne and SwitchPosition in the
	/// names.
	/// </summary>
	public IXUIButton m_Button_ChgClr = null;
	public IXUIGroup m_ItemChangeColorGoldNeed = null;
	public IXUILabel m_LabelChangeColorGoldNeed = null;
	public IXUIGroup m_ItemChangeColorNum = null;
	public IXUILabel m_LabelChangeColorNum = null;
	public IXUIButton m_Button_Destroy = null;
	public IXUIGroup m_ItemClearOneGoldNeed = null;
	public IXUILabel m_LabelClearOneGoldNeed = null;
	public IXUIGroup m_ItemClearOneNum = null;
	public IXUILabel m_LabelClearOneNum = null;
	public IXUIButton m_Button_Switch = null;
	public IXUIGroup m_ItemSwitchPositionGoldNeed = null;
	public IXUILabel m_LabelSwitchPositionGoldNeed = null;
	public IXUIGroup m_ItemSwitchPositionNum = null;
	public IXUILabel m_LabelSwitchPositionNum = null;
	/// <summary>
	/// A child of Items beside the three buttons, not inside any of them.
	/// </summary>
	public IXUIGroup m_ItemEffects = null;
	/// <summary>
	/// Holds the two buttons ButtonMask and ButtonMask2.
	/// </summary>
	public IXUIGroup m_ItemMask = null;
	public IXUIButton m_ButtonMask = null;
	public IXUIButton m_ButtonMask2 = null;
	/// <summary>
	/// The three tip groups are siblings of Items under Anchor_BottomLeft, not children of the
	/// buttons, and each holds one label.
	/// </summary>
	public IXUIGroup m_ItemChangeColorTip = null;
	public IXUILabel m_LabelChangeColorTip = null;
	public IXUIGroup m_ItemClearOneTip = null;
	public IXUILabel m_LabelClearOneTip = null;
	public IXUIGroup m_ItemSwitchPositionTip = null;
	public IXUILabel m_LabelSwitchPositionTip = null;

	/// <summary>
	/// Runs once per view, from DlgBase.Load. Because every path is resolved from the view root, a
	/// child is still found when its parent node exists but was rejected for being the wrong kind
	/// of widget.
	/// </summary>
	public override void Init()
	{
		// The base Init is empty, so calling it first changes nothing today but keeps the call
		// order if it gains work.
		base.Init();
		// The as-cast yields null both for a missing node and for a node whose widget is not a
		// group, for example one that carries a button component.
		this.m_Group_Mask = ( GetUIObject("Anchor_Bottom/Group_Mask") as IXUIGroup );
		if (this.m_Group_Mask == null)
		{
			// A missing widget is only logged; binding goes on and the view still loads.
			UnityEngine.Debug.Log("Anchor_Bottom/Group_Mask is null!");
			// The fallback is named after the interface, IXUIGroup here, and has no parent, so
			// several fallbacks of one kind share a name at the scene root.
			this.m_Group_Mask = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_Base = ( GetUIObject("Anchor_Bottom/Base") as IXUIGroup );
		if (this.m_Base == null)
		{
			UnityEngine.Debug.Log("Anchor_Bottom/Base is null!");
			this.m_Base = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_Preview = ( GetUIObject("Anchor_Bottom/Preview") as IXUIGroup );
		if (this.m_Preview == null)
		{
			UnityEngine.Debug.Log("Anchor_Bottom/Preview is null!");
			this.m_Preview = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_FullScreen_ItemUse = ( GetUIObject("FullScreen_ItemUse") as IXUIGroup );
		if (this.m_FullScreen_ItemUse == null)
		{
			UnityEngine.Debug.Log("FullScreen_ItemUse is null!");
			this.m_FullScreen_ItemUse = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_Location_AddScore = ( GetUIObject("Location_AddScore") as IXUIGroup );
		if (this.m_Location_AddScore == null)
		{
			UnityEngine.Debug.Log("Location_AddScore is null!");
			this.m_Location_AddScore = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		// Nested path; if Location_AddScore itself is missing, this lookup and the next one fail
		// too, each with its own log line and fallback.
		this.m_Obj_AddScore = ( GetUIObject("Location_AddScore/Obj_AddScore") as IXUIGroup );
		if (this.m_Obj_AddScore == null)
		{
			UnityEngine.Debug.Log("Location_AddScore/Obj_AddScore is null!");
			this.m_Obj_AddScore = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		// A fallback label starts with empty text, which XUILabel.GetText returns as an empty
		// string.
		this.m_Lbl_AddScore = ( GetUIObject("Location_AddScore/Obj_AddScore/Lbl_AddScore") as IXUILabel );
		if (this.m_Lbl_AddScore == null)
		{
			UnityEngine.Debug.Log("Location_AddScore/Obj_AddScore/Lbl_AddScore is null!");
			this.m_Lbl_AddScore = WidgetFactory.CreateWidget < IXUILabel >();
		}
		// Calls on a fallback button, such as registering a click handler, succeed but can never
		// fire, because the fallback node is not part of the view.
		this.m_Button_ReSpawn = ( GetUIObject("Anchor_BottomRight/Button_ReSpawn") as IXUIButton );
		if (this.m_Button_ReSpawn == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomRight/Button_ReSpawn is null!");
			this.m_Button_ReSpawn = WidgetFactory.CreateWidget < IXUIButton >();
		}
		// Bound through the button's path, so a missing Button_ReSpawn gives two log lines and two
		// fallbacks, one for the button and one for this label.
		this.m_Label_GoldNeed = ( GetUIObject("Anchor_BottomRight/Button_ReSpawn/Label_GoldNeed") as IXUILabel );
		if (this.m_Label_GoldNeed == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomRight/Button_ReSpawn/Label_GoldNeed is null!");
			this.m_Label_GoldNeed = WidgetFactory.CreateWidget < IXUILabel >();
		}
		// Bound from Anchor_Bottom, unlike the item labels, which all sit under Anchor_BottomLeft.
		this.m_Label_ToolUse = ( GetUIObject("Anchor_Bottom/Label_ToolUse") as IXUILabel );
		if (this.m_Label_ToolUse == null)
		{
			UnityEngine.Debug.Log("Anchor_Bottom/Label_ToolUse is null!");
			this.m_Label_ToolUse = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_Items = ( GetUIObject("Anchor_BottomLeft/Items") as IXUIGroup );
		if (this.m_Items == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/Items is null!");
			this.m_Items = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		// The first of three button blocks bound with the same six-step pattern: button, gold
		// group, gold label, count group, count label.
		this.m_Button_ChgClr = ( GetUIObject("Anchor_BottomLeft/Items/Button_ChgClr") as IXUIButton );
		if (this.m_Button_ChgClr == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/Items/Button_ChgClr is null!");
			this.m_Button_ChgClr = WidgetFactory.CreateWidget < IXUIButton >();
		}
		// A group inside the button, so hiding the button node also hides it.
		this.m_ItemChangeColorGoldNeed = ( GetUIObject("Anchor_BottomLeft/Items/Button_ChgClr/ItemChangeColorGoldNeed") as IXUIGroup );
		if (this.m_ItemChangeColorGoldNeed == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/Items/Button_ChgClr/ItemChangeColorGoldNeed is null!");
			this.m_ItemChangeColorGoldNeed = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_LabelChangeColorGoldNeed = ( GetUIObject("Anchor_BottomLeft/Items/Button_ChgClr/ItemChangeColorGoldNeed/LabelChangeColorGoldNeed") as IXUILabel );
		if (this.m_LabelChangeColorGoldNeed == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/Items/Button_ChgClr/ItemChangeColorGoldNeed/LabelChangeColorGoldNeed is null!");
			this.m_LabelChangeColorGoldNeed = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_ItemChangeColorNum = ( GetUIObject("Anchor_BottomLeft/Items/Button_ChgClr/ItemChangeColorNum") as IXUIGroup );
		if (this.m_ItemChangeColorNum == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/Items/Button_ChgClr/ItemChangeColorNum is null!");
			this.m_ItemChangeColorNum = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_LabelChangeColorNum = ( GetUIObject("Anchor_BottomLeft/Items/Button_ChgClr/ItemChangeColorNum/LabelChangeColorNum") as IXUILabel );
		if (this.m_LabelChangeColorNum == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/Items/Button_ChgClr/ItemChangeColorNum/LabelChangeColorNum is null!");
			this.m_LabelChangeColorNum = WidgetFactory.CreateWidget < IXUILabel >();
		}
		// Second button block; its groups and labels use ClearOne in their names, not Destroy.
		this.m_Button_Destroy = ( GetUIObject("Anchor_BottomLeft/Items/Button_Destroy") as IXUIButton );
		if (this.m_Button_Destroy == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/Items/Button_Destroy is null!");
			this.m_Button_Destroy = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_ItemClearOneGoldNeed = ( GetUIObject("Anchor_BottomLeft/Items/Button_Destroy/ItemClearOneGoldNeed") as IXUIGroup );
		if (this.m_ItemClearOneGoldNeed == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/Items/Button_Destroy/ItemClearOneGoldNeed is null!");
			this.m_ItemClearOneGoldNeed = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_LabelClearOneGoldNeed = ( GetUIObject("Anchor_BottomLeft/Items/Button_Destroy/ItemClearOneGoldNeed/LabelClearOneGoldNeed") as IXUILabel );
		if (this.m_LabelClearOneGoldNeed == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/Items/Button_Destroy/ItemClearOneGoldNeed/LabelClearOneGoldNeed is null!");
			this.m_LabelClearOneGoldNeed = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_ItemClearOneNum = ( GetUIObject("Anchor_BottomLeft/Items/Button_Destroy/ItemClearOneNum") as IXUIGroup );
		if (this.m_ItemClearOneNum == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/Items/Button_Destroy/ItemClearOneNum is null!");
			this.m_ItemClearOneNum = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_LabelClearOneNum = ( GetUIObject("Anchor_BottomLeft/Items/Button_Destroy/ItemClearOneNum/LabelClearOneNum") as IXUILabel );
		if (this.m_LabelClearOneNum == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/Items/Button_Destroy/ItemClearOneNum/LabelClearOneNum is null!");
			this.m_LabelClearOneNum = WidgetFactory.CreateWidget < IXUILabel >();
		}
		// Third button block; its groups and labels use SwitchPosition in their names, not Switch.
		this.m_Button_Switch = ( GetUIObject("Anchor_BottomLeft/Items/Button_Switch") as IXUIButton );
		if (this.m_Button_Switch == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/Items/Button_Switch is null!");
			this.m_Button_Switch = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_ItemSwitchPositionGoldNeed = ( GetUIObject("Anchor_BottomLeft/Items/Button_Switch/ItemSwitchPositionGoldNeed") as IXUIGroup );
		if (this.m_ItemSwitchPositionGoldNeed == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/Items/Button_Switch/ItemSwitchPositionGoldNeed is null!");
			this.m_ItemSwitchPositionGoldNeed = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_LabelSwitchPositionGoldNeed = ( GetUIObject("Anchor_BottomLeft/Items/Button_Switch/ItemSwitchPositionGoldNeed/LabelSwitchPositionGoldNeed") as IXUILabel );
		if (this.m_LabelSwitchPositionGoldNeed == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/Items/Button_Switch/ItemSwitchPositionGoldNeed/LabelSwitchPositionGoldNeed is null!");
			this.m_LabelSwitchPositionGoldNeed = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_ItemSwitchPositionNum = ( GetUIObject("Anchor_BottomLeft/Items/Button_Switch/ItemSwitchPositionNum") as IXUIGroup );
		if (this.m_ItemSwitchPositionNum == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/Items/Button_Switch/ItemSwitchPositionNum is null!");
			this.m_ItemSwitchPositionNum = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_LabelSwitchPositionNum = ( GetUIObject("Anchor_BottomLeft/Items/Button_Switch/ItemSwitchPositionNum/LabelSwitchPositionNum") as IXUILabel );
		if (this.m_LabelSwitchPositionNum == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/Items/Button_Switch/ItemSwitchPositionNum/LabelSwitchPositionNum is null!");
			this.m_LabelSwitchPositionNum = WidgetFactory.CreateWidget < IXUILabel >();
		}
		// Bound after the three button blocks, though its node sits beside them under Items.
		this.m_ItemEffects = ( GetUIObject("Anchor_BottomLeft/Items/ItemEffects") as IXUIGroup );
		if (this.m_ItemEffects == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/Items/ItemEffects is null!");
			this.m_ItemEffects = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		// Under Anchor_BottomLeft directly, next to Items rather than inside it.
		this.m_ItemMask = ( GetUIObject("Anchor_BottomLeft/ItemMask") as IXUIGroup );
		if (this.m_ItemMask == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/ItemMask is null!");
			this.m_ItemMask = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		// ButtonMask and ButtonMask2 are distinct nodes, each bound and each given its own
		// fallback when missing.
		this.m_ButtonMask = ( GetUIObject("Anchor_BottomLeft/ItemMask/ButtonMask") as IXUIButton );
		if (this.m_ButtonMask == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/ItemMask/ButtonMask is null!");
			this.m_ButtonMask = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_ButtonMask2 = ( GetUIObject("Anchor_BottomLeft/ItemMask/ButtonMask2") as IXUIButton );
		if (this.m_ButtonMask2 == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/ItemMask/ButtonMask2 is null!");
			this.m_ButtonMask2 = WidgetFactory.CreateWidget < IXUIButton >();
		}
		// The tip groups are bound last; each group is bound before its label, although the
		// label's lookup does not depend on that order.
		this.m_ItemChangeColorTip = ( GetUIObject("Anchor_BottomLeft/ItemChangeColorTip") as IXUIGroup );
		if (this.m_ItemChangeColorTip == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/ItemChangeColorTip is null!");
			this.m_ItemChangeColorTip = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_LabelChangeColorTip = ( GetUIObject("Anchor_BottomLeft/ItemChangeColorTip/LabelChangeColorTip") as IXUILabel );
		if (this.m_LabelChangeColorTip == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/ItemChangeColorTip/LabelChangeColorTip is null!");
			this.m_LabelChangeColorTip = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_ItemClearOneTip = ( GetUIObject("Anchor_BottomLeft/ItemClearOneTip") as IXUIGroup );
		if (this.m_ItemClearOneTip == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/ItemClearOneTip is null!");
			this.m_ItemClearOneTip = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_LabelClearOneTip = ( GetUIObject("Anchor_BottomLeft/ItemClearOneTip/LabelClearOneTip") as IXUILabel );
		if (this.m_LabelClearOneTip == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/ItemClearOneTip/LabelClearOneTip is null!");
			this.m_LabelClearOneTip = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_ItemSwitchPositionTip = ( GetUIObject("Anchor_BottomLeft/ItemSwitchPositionTip") as IXUIGroup );
		if (this.m_ItemSwitchPositionTip == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/ItemSwitchPositionTip is null!");
			this.m_ItemSwitchPositionTip = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		// Last binding; after it every field holds a widget, from the view or from a fallback.
		this.m_LabelSwitchPositionTip = ( GetUIObject("Anchor_BottomLeft/ItemSwitchPositionTip/LabelSwitchPositionTip") as IXUILabel );
		if (this.m_LabelSwitchPositionTip == null)
		{
			UnityEngine.Debug.Log("Anchor_BottomLeft/ItemSwitchPositionTip/LabelSwitchPositionTip is null!");
			this.m_LabelSwitchPositionTip = WidgetFactory.CreateWidget < IXUILabel >();
		}
	}
}
