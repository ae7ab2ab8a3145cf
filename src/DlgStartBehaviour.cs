/*
 * Resolves the level screen's widgets from fixed hierarchy paths during Init and keeps them in
 * public fields. Every lookup follows one pattern: GetUIObject fetches the object at a path, an as
 * cast narrows it to the expected widget interface, and a null result logs the path and falls back
 * to WidgetFactory.CreateWidget. Lookups run through the top bar, the middle panels and then the
 * bottom bar. No lookup reads another field's result, so their order does not change what is
 * bound. Paths nest, so each child's path repeats its parent's full path.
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
/// Binds the level screen: the top bar, the level-info panel with its score bar and board
/// preview, the bonus panel, the gift items and the bottom bar; a missing path leaves a blank
/// widget rather than null.
/// </summary>
public class DlgStartBehaviour : DlgBehaviourBase
{
	/// <summary>
	/// Gold readout; this field and the next three are found under Anchor_Top. The count label,
	/// countdown label and add button use the same relative paths as the energy dialog. Until Init
	/// runs, every field here holds null from its initializer.
	/// </summary>
	public IXUILabel m_LabelGold = null;
	public IXUILabel m_Label_EnergyCount = null;
	public IXUILabel m_Label_Time = null;
	public IXUIButton m_Button_AddEnergy = null;
	/// <summary>
	/// Found directly under Anchor_Middle, beside AnimationMiddle rather than inside it.
	/// </summary>
	public IXUIButton m_ButtonMask = null;
	/// <summary>
	/// Root of the level-info panel; the fields from m_ButtonLevelInfoClose through m_LabelPlay all
	/// sit below its path, Anchor_Middle/AnimationMiddle.
	/// </summary>
	public IXUIGroup m_AnimationMiddle = null;
	public IXUIButton m_ButtonLevelInfoClose = null;
	public IXUILabel m_LabelLevelNum = null;
	public IXUILabel m_LabelTargetNum = null;
	/// <summary>
	/// Score progress widget; m_SpriteBar, both progress labels and m_ItemCurrent are its children
	/// in the hierarchy.
	/// </summary>
	public IXUIProgress m_ProgressScore = null;
	public IXUISprite m_SpriteBar = null;
	public IXUILabel m_LabelProgressOrign = null;
	public IXUILabel m_LabelProgressTarget = null;
	/// <summary>
	/// Group under ProgressScore holding m_LabelProgressCurrent, which ends up three levels below
	/// AnimationMiddle.
	/// </summary>
	public IXUIGroup m_ItemCurrent = null;
	public IXUILabel m_LabelProgressCurrent = null;
	/// <summary>
	/// Board preview group; m_AllItemJelly is the only child of it bound here.
	/// </summary>
	public IXUIGroup m_Chessboard = null;
	public IXUIGroup m_AllItemJelly = null;
	public IXUIButton m_ButtonGift = null;
	/// <summary>
	/// Play button whose caption label, m_LabelPlay, is looked up as its child.
	/// </summary>
	public IXUIButton m_ButtonStepLimitPlay = null;
	public IXUILabel m_LabelPlay = null;
	/// <summary>
	/// Bonus panel, a sibling of AnimationMiddle under Anchor_Middle; the next three fields sit
	/// below it.
	/// </summary>
	public IXUIGroup m_AnimationBonus = null;
	public IXUIButton m_ButtonBonusClose = null;
	public IXUIButton m_ButtonGetBonus = null;
	public IXUILabel m_LabelGetBonusTips = null;
	/// <summary>
	/// Gift items group under Anchor_Middle; each of its three items is bound together with its own
	/// number label one level deeper.
	/// </summary>
	public IXUIGroup m_ItemGifts = null;
	public IXUIGroup m_ItemChangeColor = null;
	public IXUILabel m_LabelChangeColorNumber = null;
	public IXUIGroup m_ItemClearOne = null;
	public IXUILabel m_LabelClearOneNumber = null;
	public IXUIGroup m_ItemSwichPosition = null;
	public IXUILabel m_LabelSwitchPositionNumber = null;
	/// <summary>
	/// Bottom bar group; its path starts at AnchorBottom, spelled without the underscore the other
	/// anchors use, and the last three fields sit below it.
	/// </summary>
	public IXUIGroup m_AnimationBottom = null;
	public IXUIButton m_ButtonHome = null;
	public IXUIButton m_ButtonShare = null;
	/// <summary>
	/// Bound through an IXUICheckBox cast, so an object of any other widget type at that path also
	/// triggers the fallback.
	/// </summary>
	public IXUICheckBox m_CheckBox_Sound = null;

	public override void Init()
	{
		base.Init();
		// Each path string appears twice per field, once in the lookup and once in the log text,
		// so renaming a node in the hierarchy means editing both.
		this.m_LabelGold = ( GetUIObject("Anchor_Top/LabelGold") as IXUILabel );
		if (this.m_LabelGold == null)
		{
			UnityEngine.Debug.Log("Anchor_Top/LabelGold is null!");
			this.m_LabelGold = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_Label_EnergyCount = ( GetUIObject("Anchor_Top/Label_EnergyCount") as IXUILabel );
		if (this.m_Label_EnergyCount == null)
		{
			UnityEngine.Debug.Log("Anchor_Top/Label_EnergyCount is null!");
			this.m_Label_EnergyCount = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_Label_Time = ( GetUIObject("Anchor_Top/Label_Time") as IXUILabel );
		if (this.m_Label_Time == null)
		{
			UnityEngine.Debug.Log("Anchor_Top/Label_Time is null!");
			this.m_Label_Time = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_Button_AddEnergy = ( GetUIObject("Anchor_Top/Button_AddEnergy") as IXUIButton );
		if (this.m_Button_AddEnergy == null)
		{
			UnityEngine.Debug.Log("Anchor_Top/Button_AddEnergy is null!");
			this.m_Button_AddEnergy = WidgetFactory.CreateWidget < IXUIButton >();
		}
		// From here on, paths start at Anchor_Middle. Renaming AnimationMiddle in the hierarchy
		// would send every lookup from m_ButtonLevelInfoClose through m_LabelPlay to its fallback.
		this.m_ButtonMask = ( GetUIObject("Anchor_Middle/ButtonMask") as IXUIButton );
		if (this.m_ButtonMask == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/ButtonMask is null!");
			this.m_ButtonMask = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_AnimationMiddle = ( GetUIObject("Anchor_Middle/AnimationMiddle") as IXUIGroup );
		if (this.m_AnimationMiddle == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationMiddle is null!");
			this.m_AnimationMiddle = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		// If AnimationMiddle was not found above, these child lookups are still tried on their own
		// full paths; the fallback parent widget plays no part in resolving them.
		this.m_ButtonLevelInfoClose = ( GetUIObject("Anchor_Middle/AnimationMiddle/ButtonLevelInfoClose") as IXUIButton );
		if (this.m_ButtonLevelInfoClose == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationMiddle/ButtonLevelInfoClose is null!");
			this.m_ButtonLevelInfoClose = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_LabelLevelNum = ( GetUIObject("Anchor_Middle/AnimationMiddle/LabelLevelNum") as IXUILabel );
		if (this.m_LabelLevelNum == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationMiddle/LabelLevelNum is null!");
			this.m_LabelLevelNum = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_LabelTargetNum = ( GetUIObject("Anchor_Middle/AnimationMiddle/LabelTargetNum") as IXUILabel );
		if (this.m_LabelTargetNum == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationMiddle/LabelTargetNum is null!");
			this.m_LabelTargetNum = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_ProgressScore = ( GetUIObject("Anchor_Middle/AnimationMiddle/ProgressScore") as IXUIProgress );
		if (this.m_ProgressScore == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationMiddle/ProgressScore is null!");
			this.m_ProgressScore = WidgetFactory.CreateWidget < IXUIProgress >();
		}
		// Children of ProgressScore. For example, the current-progress label's path is built from
		// Anchor_Middle, AnimationMiddle, ProgressScore, ItemCurrent and LabelProgressCurrent,
		// joined with slashes.
		this.m_SpriteBar = ( GetUIObject("Anchor_Middle/AnimationMiddle/ProgressScore/SpriteBar") as IXUISprite );
		if (this.m_SpriteBar == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationMiddle/ProgressScore/SpriteBar is null!");
			this.m_SpriteBar = WidgetFactory.CreateWidget < IXUISprite >();
		}
		this.m_LabelProgressOrign = ( GetUIObject("Anchor_Middle/AnimationMiddle/ProgressScore/LabelProgressOrign") as IXUILabel );
		if (this.m_LabelProgressOrign == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationMiddle/ProgressScore/LabelProgressOrign is null!");
			this.m_LabelProgressOrign = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_LabelProgressTarget = ( GetUIObject("Anchor_Middle/AnimationMiddle/ProgressScore/LabelProgressTarget") as IXUILabel );
		if (this.m_LabelProgressTarget == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationMiddle/ProgressScore/LabelProgressTarget is null!");
			this.m_LabelProgressTarget = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_ItemCurrent = ( GetUIObject("Anchor_Middle/AnimationMiddle/ProgressScore/ItemCurrent") as IXUIGroup );
		if (this.m_ItemCurrent == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationMiddle/ProgressScore/ItemCurrent is null!");
			this.m_ItemCurrent = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_LabelProgressCurrent = ( GetUIObject("Anchor_Middle/AnimationMiddle/ProgressScore/ItemCurrent/LabelProgressCurrent") as IXUILabel );
		if (this.m_LabelProgressCurrent == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationMiddle/ProgressScore/ItemCurrent/LabelProgressCurrent is null!");
			this.m_LabelProgressCurrent = WidgetFactory.CreateWidget < IXUILabel >();
		}
		// The board preview and its child group are bound separately, so a missing Chessboard node
		// makes both fall back.
		this.m_Chessboard = ( GetUIObject("Anchor_Middle/AnimationMiddle/Chessboard") as IXUIGroup );
		if (this.m_Chessboard == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationMiddle/Chessboard is null!");
			this.m_Chessboard = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_AllItemJelly = ( GetUIObject("Anchor_Middle/AnimationMiddle/Chessboard/AllItemJelly") as IXUIGroup );
		if (this.m_AllItemJelly == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationMiddle/Chessboard/AllItemJelly is null!");
			this.m_AllItemJelly = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_ButtonGift = ( GetUIObject("Anchor_Middle/AnimationMiddle/ButtonGift") as IXUIButton );
		if (this.m_ButtonGift == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationMiddle/ButtonGift is null!");
			this.m_ButtonGift = WidgetFactory.CreateWidget < IXUIButton >();
		}
		// The play button and its caption label are looked up separately; a found button with a
		// missing label still leaves m_LabelPlay as a factory widget.
		this.m_ButtonStepLimitPlay = ( GetUIObject("Anchor_Middle/AnimationMiddle/ButtonStepLimitPlay") as IXUIButton );
		if (this.m_ButtonStepLimitPlay == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationMiddle/ButtonStepLimitPlay is null!");
			this.m_ButtonStepLimitPlay = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_LabelPlay = ( GetUIObject("Anchor_Middle/AnimationMiddle/ButtonStepLimitPlay/LabelPlay") as IXUILabel );
		if (this.m_LabelPlay == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationMiddle/ButtonStepLimitPlay/LabelPlay is null!");
			this.m_LabelPlay = WidgetFactory.CreateWidget < IXUILabel >();
		}
		// Bonus panel lookups; like every other step here, they depend only on the hierarchy and
		// not on the fields set above.
		this.m_AnimationBonus = ( GetUIObject("Anchor_Middle/AnimationBonus") as IXUIGroup );
		if (this.m_AnimationBonus == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationBonus is null!");
			this.m_AnimationBonus = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_ButtonBonusClose = ( GetUIObject("Anchor_Middle/AnimationBonus/ButtonBonusClose") as IXUIButton );
		if (this.m_ButtonBonusClose == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationBonus/ButtonBonusClose is null!");
			this.m_ButtonBonusClose = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_ButtonGetBonus = ( GetUIObject("Anchor_Middle/AnimationBonus/ButtonGetBonus") as IXUIButton );
		if (this.m_ButtonGetBonus == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationBonus/ButtonGetBonus is null!");
			this.m_ButtonGetBonus = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_LabelGetBonusTips = ( GetUIObject("Anchor_Middle/AnimationBonus/LabelGetBonusTips") as IXUILabel );
		if (this.m_LabelGetBonusTips == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/AnimationBonus/LabelGetBonusTips is null!");
			this.m_LabelGetBonusTips = WidgetFactory.CreateWidget < IXUILabel >();
		}
		// Each gift item is followed by its number label; for example, ItemClearOne is bound first
		// and then ItemClearOne/LabelClearOneNumber. The item names must match the hierarchy
		// exactly as spelled, including ItemSwichPosition.
		this.m_ItemGifts = ( GetUIObject("Anchor_Middle/ItemGifts") as IXUIGroup );
		if (this.m_ItemGifts == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/ItemGifts is null!");
			this.m_ItemGifts = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_ItemChangeColor = ( GetUIObject("Anchor_Middle/ItemGifts/ItemChangeColor") as IXUIGroup );
		if (this.m_ItemChangeColor == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/ItemGifts/ItemChangeColor is null!");
			this.m_ItemChangeColor = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_LabelChangeColorNumber = ( GetUIObject("Anchor_Middle/ItemGifts/ItemChangeColor/LabelChangeColorNumber") as IXUILabel );
		if (this.m_LabelChangeColorNumber == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/ItemGifts/ItemChangeColor/LabelChangeColorNumber is null!");
			this.m_LabelChangeColorNumber = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_ItemClearOne = ( GetUIObject("Anchor_Middle/ItemGifts/ItemClearOne") as IXUIGroup );
		if (this.m_ItemClearOne == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/ItemGifts/ItemClearOne is null!");
			this.m_ItemClearOne = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_LabelClearOneNumber = ( GetUIObject("Anchor_Middle/ItemGifts/ItemClearOne/LabelClearOneNumber") as IXUILabel );
		if (this.m_LabelClearOneNumber == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/ItemGifts/ItemClearOne/LabelClearOneNumber is null!");
			this.m_LabelClearOneNumber = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_ItemSwichPosition = ( GetUIObject("Anchor_Middle/ItemGifts/ItemSwichPosition") as IXUIGroup );
		if (this.m_ItemSwichPosition == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/ItemGifts/ItemSwichPosition is null!");
			this.m_ItemSwichPosition = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_LabelSwitchPositionNumber = ( GetUIObject("Anchor_Middle/ItemGifts/ItemSwichPosition/LabelSwitchPositionNumber") as IXUILabel );
		if (this.m_LabelSwitchPositionNumber == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/ItemGifts/ItemSwichPosition/LabelSwitchPositionNumber is null!");
			this.m_LabelSwitchPositionNumber = WidgetFactory.CreateWidget < IXUILabel >();
		}
		// Bottom bar lookups all start at AnchorBottom; a widget added under Anchor_Bottom would
		// not match these paths.
		this.m_AnimationBottom = ( GetUIObject("AnchorBottom/AnimationBottom") as IXUIGroup );
		if (this.m_AnimationBottom == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom is null!");
			this.m_AnimationBottom = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_ButtonHome = ( GetUIObject("AnchorBottom/AnimationBottom/ButtonHome") as IXUIButton );
		if (this.m_ButtonHome == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom/ButtonHome is null!");
			this.m_ButtonHome = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_ButtonShare = ( GetUIObject("AnchorBottom/AnimationBottom/ButtonShare") as IXUIButton );
		if (this.m_ButtonShare == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom/ButtonShare is null!");
			this.m_ButtonShare = WidgetFactory.CreateWidget < IXUIButton >();
		}
		// Last lookup in Init. A field added to this class needs its own lookup and fallback block
		// here, or it stays null.
		this.m_CheckBox_Sound = ( GetUIObject("AnchorBottom/AnimationBottom/CheckBox_Sound") as IXUICheckBox );
		if (this.m_CheckBox_Sound == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom/CheckBox_Sound is null!");
			this.m_CheckBox_Sound = WidgetFactory.CreateWidget < IXUICheckBox >();
		}
	}
}
