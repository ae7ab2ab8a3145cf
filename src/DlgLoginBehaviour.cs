/*
 * Binds an entry screen's widgets to public fields when the dialog initializes: three mode entry
 * buttons with their lock and hint groups, a bottom bar of buttons and two sound sprites. Init
 * calls the base initialization, then resolves each widget by its full path with GetUIObject and
 * casts it to the expected interface with as. A null result is logged with its path and replaced
 * by a widget from WidgetFactory.CreateWidget. Lookups run in the same order as the field
 * declarations, parents before their children.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UILib.Export;
using Client.UI.ModuleSystem.UI;
using Client.UI.UICommon;
using Client.UI.Sound;
using Client.UI.Effect;
using Client.UI.AN;

public class DlgLoginBehaviour : DlgBehaviourBase
{
	/// <summary>
	/// Every field is null until Init runs and is written only there.
	/// </summary>
	public IXUIButton m_Button_ClassicEntry = null;
	public IXUIButton m_Button_StepLimitEntry = null;
	public IXUIGroup m_Ani_ChallengeIdle = null;
	public IXUIGroup m_Group_ChallengeLock = null;
	public IXUIGroup m_Group_Dlg = null;
	public IXUILabel m_Lab_DlgContent = null;
	public IXUIButton m_Button_PvPEntry = null;
	public IXUIGroup m_Group_PvPLock = null;
	public IXUIGroup m_AnimationBottom = null;
	public IXUIButton m_ButtonTask = null;
	public IXUIButton m_ButtonFriend = null;
	public IXUIButton m_ButtonEmail = null;
	public IXUIButton m_ButtonShare = null;
	public IXUIButton m_ButtonSound = null;
	public IXUISprite m_Sprite_SoundOn = null;
	public IXUISprite m_Sprite_SoundOff = null;

	public override void Init()
	{
		// Base initialization comes before all lookups below.
		base.Init();
		this.m_Button_ClassicEntry = ( GetUIObject("Button_Entry/Button_ClassicEntry") as IXUIButton );
		// The as cast yields null both when nothing is found at the path and when the object found
		// is not an IXUIButton, and both cases take this branch.
		if (this.m_Button_ClassicEntry == null)
		{
			UnityEngine.Debug.Log("Button_Entry/Button_ClassicEntry is null!");
			this.m_Button_ClassicEntry = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_Button_StepLimitEntry = ( GetUIObject("Button_Entry/Button_StepLimitEntry") as IXUIButton );
		if (this.m_Button_StepLimitEntry == null)
		{
			UnityEngine.Debug.Log("Button_Entry/Button_StepLimitEntry is null!");
			this.m_Button_StepLimitEntry = WidgetFactory.CreateWidget < IXUIButton >();
		}
		// This and the next three lookups sit under Button_StepLimitEntry; each uses its full
		// path, so none of them goes through the m_Button_StepLimitEntry field or its fallback
		// widget.
		this.m_Ani_ChallengeIdle = ( GetUIObject("Button_Entry/Button_StepLimitEntry/Ani_ChallengeIdle") as IXUIGroup );
		if (this.m_Ani_ChallengeIdle == null)
		{
			UnityEngine.Debug.Log("Button_Entry/Button_StepLimitEntry/Ani_ChallengeIdle is null!");
			this.m_Ani_ChallengeIdle = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_Group_ChallengeLock = ( GetUIObject("Button_Entry/Button_StepLimitEntry/Group_ChallengeLock") as IXUIGroup );
		if (this.m_Group_ChallengeLock == null)
		{
			UnityEngine.Debug.Log("Button_Entry/Button_StepLimitEntry/Group_ChallengeLock is null!");
			this.m_Group_ChallengeLock = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_Group_Dlg = ( GetUIObject("Button_Entry/Button_StepLimitEntry/Group_Dlg") as IXUIGroup );
		if (this.m_Group_Dlg == null)
		{
			UnityEngine.Debug.Log("Button_Entry/Button_StepLimitEntry/Group_Dlg is null!");
			this.m_Group_Dlg = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		// Two levels below the step-limit button, inside Group_Dlg, and bound as a label rather
		// than a group.
		this.m_Lab_DlgContent = ( GetUIObject("Button_Entry/Button_StepLimitEntry/Group_Dlg/Lab_DlgContent") as IXUILabel );
		if (this.m_Lab_DlgContent == null)
		{
			UnityEngine.Debug.Log("Button_Entry/Button_StepLimitEntry/Group_Dlg/Lab_DlgContent is null!");
			this.m_Lab_DlgContent = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_Button_PvPEntry = ( GetUIObject("Button_Entry/Button_PvPEntry") as IXUIButton );
		if (this.m_Button_PvPEntry == null)
		{
			UnityEngine.Debug.Log("Button_Entry/Button_PvPEntry is null!");
			this.m_Button_PvPEntry = WidgetFactory.CreateWidget < IXUIButton >();
		}
		// Child of the PvP entry button, resolved by full path like the step-limit children.
		this.m_Group_PvPLock = ( GetUIObject("Button_Entry/Button_PvPEntry/Group_PvPLock") as IXUIGroup );
		if (this.m_Group_PvPLock == null)
		{
			UnityEngine.Debug.Log("Button_Entry/Button_PvPEntry/Group_PvPLock is null!");
			this.m_Group_PvPLock = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		// Start of the AnchorBottom branch; the five buttons and the two sprites below all live
		// under this group.
		this.m_AnimationBottom = ( GetUIObject("AnchorBottom/AnimationBottom") as IXUIGroup );
		if (this.m_AnimationBottom == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom is null!");
			this.m_AnimationBottom = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_ButtonTask = ( GetUIObject("AnchorBottom/AnimationBottom/ButtonTask") as IXUIButton );
		if (this.m_ButtonTask == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom/ButtonTask is null!");
			this.m_ButtonTask = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_ButtonFriend = ( GetUIObject("AnchorBottom/AnimationBottom/ButtonFriend") as IXUIButton );
		if (this.m_ButtonFriend == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom/ButtonFriend is null!");
			this.m_ButtonFriend = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_ButtonEmail = ( GetUIObject("AnchorBottom/AnimationBottom/ButtonEmail") as IXUIButton );
		if (this.m_ButtonEmail == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom/ButtonEmail is null!");
			this.m_ButtonEmail = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_ButtonShare = ( GetUIObject("AnchorBottom/AnimationBottom/ButtonShare") as IXUIButton );
		if (this.m_ButtonShare == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom/ButtonShare is null!");
			this.m_ButtonShare = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_ButtonSound = ( GetUIObject("AnchorBottom/AnimationBottom/ButtonSound") as IXUIButton );
		if (this.m_ButtonSound == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom/ButtonSound is null!");
			this.m_ButtonSound = WidgetFactory.CreateWidget < IXUIButton >();
		}
		// Both sound sprites are children of ButtonSound and are bound to separate fields, so each
		// can be handled on its own.
		this.m_Sprite_SoundOn = ( GetUIObject("AnchorBottom/AnimationBottom/ButtonSound/Sprite_SoundOn") as IXUISprite );
		if (this.m_Sprite_SoundOn == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom/ButtonSound/Sprite_SoundOn is null!");
			this.m_Sprite_SoundOn = WidgetFactory.CreateWidget < IXUISprite >();
		}
		this.m_Sprite_SoundOff = ( GetUIObject("AnchorBottom/AnimationBottom/ButtonSound/Sprite_SoundOff") as IXUISprite );
		if (this.m_Sprite_SoundOff == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom/ButtonSound/Sprite_SoundOff is null!");
			this.m_Sprite_SoundOff = WidgetFactory.CreateWidget < IXUISprite >();
		}
	}
}
