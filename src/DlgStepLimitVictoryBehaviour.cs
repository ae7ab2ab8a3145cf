/*
 * Looks up each widget of the won screen by path with GetUIObject and casts it to the field's
 * interface. A failed lookup or a wrong type is logged, and the field gets a widget from
 * WidgetFactory. Init leaves no field null. Fields are filled in declaration order after
 * base.Init. The bottom bar, share and video buttons sit at the same paths as on the lost screen,
 * and the middle area adds score, gold and badge widgets.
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
/// Binds the level-won screen's score, gold and level labels, the quest-clear badge, the pop-up
/// buttons and the bottom bar; every field is non-null after Init.
/// </summary>
public class DlgStepLimitVictoryBehaviour : DlgBehaviourBase
{
	public IXUILabel m_Label_Score = null;
	public IXUILabel m_Label_GetGold = null;
	public IXUILabel m_LabelLevelNum = null;
	/// <summary>
	/// The badge is a sprite, so its fallback is a sprite widget rather than a label or button.
	/// </summary>
	public IXUISprite m_SpriteQuestClear = null;
	public IXUIButton m_Button_Share = null;
	public IXUIButton m_Button_Video = null;
	public IXUIButton m_ButtonNext = null;
	public IXUIGroup m_AnimationBottom = null;
	public IXUIButton m_ButtonGameMode = null;
	public IXUIButton m_ButtonClassic = null;

	public override void Init()
	{
		// The base class's setup runs before any lookup below.
		base.Init();
		// The score, gold and level labels all live under Popup/Anchor_Middle. Each is cast
		// separately, so one missing label does not affect the others.
		this.m_Label_Score = ( GetUIObject("Popup/Anchor_Middle/Label_Score") as IXUILabel );
		if (this.m_Label_Score == null)
		{
			UnityEngine.Debug.Log("Popup/Anchor_Middle/Label_Score is null!");
			this.m_Label_Score = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_Label_GetGold = ( GetUIObject("Popup/Anchor_Middle/Label_GetGold") as IXUILabel );
		if (this.m_Label_GetGold == null)
		{
			UnityEngine.Debug.Log("Popup/Anchor_Middle/Label_GetGold is null!");
			this.m_Label_GetGold = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_LabelLevelNum = ( GetUIObject("Popup/Anchor_Middle/LabelLevelNum") as IXUILabel );
		if (this.m_LabelLevelNum == null)
		{
			UnityEngine.Debug.Log("Popup/Anchor_Middle/LabelLevelNum is null!");
			this.m_LabelLevelNum = WidgetFactory.CreateWidget < IXUILabel >();
		}
		// A non-sprite object at this path casts to null and is replaced, just like a missing one.
		this.m_SpriteQuestClear = ( GetUIObject("Popup/Anchor_Middle/SpriteQuestClear") as IXUISprite );
		if (this.m_SpriteQuestClear == null)
		{
			UnityEngine.Debug.Log("Popup/Anchor_Middle/SpriteQuestClear is null!");
			this.m_SpriteQuestClear = WidgetFactory.CreateWidget < IXUISprite >();
		}
		this.m_Button_Share = ( GetUIObject("Popup/Button_Share") as IXUIButton );
		if (this.m_Button_Share == null)
		{
			UnityEngine.Debug.Log("Popup/Button_Share is null!");
			this.m_Button_Share = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_Button_Video = ( GetUIObject("Popup/Button_Video") as IXUIButton );
		if (this.m_Button_Video == null)
		{
			UnityEngine.Debug.Log("Popup/Button_Video is null!");
			this.m_Button_Video = WidgetFactory.CreateWidget < IXUIButton >();
		}
		// Where the lost screen binds ButtonRetry and ButtonClose, this screen binds only
		// ButtonNext at the pop-up level.
		this.m_ButtonNext = ( GetUIObject("Popup/ButtonNext") as IXUIButton );
		if (this.m_ButtonNext == null)
		{
			UnityEngine.Debug.Log("Popup/ButtonNext is null!");
			this.m_ButtonNext = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_AnimationBottom = ( GetUIObject("AnchorBottom/AnimationBottom") as IXUIGroup );
		if (this.m_AnimationBottom == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom is null!");
			this.m_AnimationBottom = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		// Full paths let each bottom button resolve on its own, even if AnimationBottom was
		// replaced above.
		this.m_ButtonGameMode = ( GetUIObject("AnchorBottom/AnimationBottom/ButtonGameMode") as IXUIButton );
		if (this.m_ButtonGameMode == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom/ButtonGameMode is null!");
			this.m_ButtonGameMode = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_ButtonClassic = ( GetUIObject("AnchorBottom/AnimationBottom/ButtonClassic") as IXUIButton );
		if (this.m_ButtonClassic == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom/ButtonClassic is null!");
			this.m_ButtonClassic = WidgetFactory.CreateWidget < IXUIButton >();
		}
	}
}
