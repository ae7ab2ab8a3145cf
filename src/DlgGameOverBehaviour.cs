/*
 * Binds the game-over dialog's widgets to public fields when the dialog initializes. Init first
 * runs the base initialization, then resolves each widget by its slash-separated path in the
 * dialog hierarchy through GetUIObject and casts it to the expected interface with as. When a
 * lookup yields null, the path is logged and the field is given a new widget from
 * WidgetFactory.CreateWidget instead of keeping the null. The fields are public, so other code
 * reads the bound widgets straight from them after Init.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UILib.Export;
using Client.UI.ModuleSystem.UI;
using Client.UI.UICommon;
using Client.UI.Sound;
using Client.UI.Effect;
using Client.UI.AN;

public class DlgGameOverBehaviour : DlgBehaviourBase
{
	/// <summary>
	/// Each field starts at null and is assigned once in Init, so code that reads these fields
	/// before Init runs sees null.
	/// </summary>
	public IXUILabel m_Label_Score = null;
	public IXUILabel m_Label_GetGold = null;
	public IXUIGroup m_SpriteNewRecored = null;
	public IXUIButton m_Button_Share = null;
	public IXUIButton m_Button_Video = null;
	public IXUIButton m_Button_GameCenter = null;
	public IXUIButton m_Button_Home = null;
	public IXUIButton m_Button_ReStart = null;
	public IXUIGroup m_AnimationBottom = null;
	public IXUIButton m_ButtonGameMode = null;
	public IXUIButton m_ButtonAdventure = null;

	public override void Init()
	{
		// Runs before any GetUIObject call, so whatever the base class sets up is in place ahead
		// of every lookup below.
		base.Init();
		this.m_Label_Score = ( GetUIObject("Popup/Anchor_Middle/Label_Score") as IXUILabel );
		// Because of the as cast, this branch also runs when an object exists at the path but is
		// not an IXUILabel, and the log still reports it as null.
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
		this.m_SpriteNewRecored = ( GetUIObject("Popup/Anchor_Middle/SpriteNewRecored") as IXUIGroup );
		if (this.m_SpriteNewRecored == null)
		{
			UnityEngine.Debug.Log("Popup/Anchor_Middle/SpriteNewRecored is null!");
			this.m_SpriteNewRecored = WidgetFactory.CreateWidget < IXUIGroup >();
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
		this.m_Button_GameCenter = ( GetUIObject("Popup/Button_GameCenter") as IXUIButton );
		if (this.m_Button_GameCenter == null)
		{
			UnityEngine.Debug.Log("Popup/Button_GameCenter is null!");
			this.m_Button_GameCenter = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_Button_Home = ( GetUIObject("Popup/Button_Home") as IXUIButton );
		if (this.m_Button_Home == null)
		{
			UnityEngine.Debug.Log("Popup/Button_Home is null!");
			this.m_Button_Home = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_Button_ReStart = ( GetUIObject("Popup/Button_ReStart") as IXUIButton );
		if (this.m_Button_ReStart == null)
		{
			UnityEngine.Debug.Log("Popup/Button_ReStart is null!");
			this.m_Button_ReStart = WidgetFactory.CreateWidget < IXUIButton >();
		}
		// Paths under AnchorBottom come from a separate branch of the hierarchy from the Popup
		// ones, and the two buttons below sit beneath this group.
		this.m_AnimationBottom = ( GetUIObject("AnchorBottom/AnimationBottom") as IXUIGroup );
		if (this.m_AnimationBottom == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom is null!");
			this.m_AnimationBottom = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		// Looked up by its own full path; the AnimationBottom field above is not used to find it.
		this.m_ButtonGameMode = ( GetUIObject("AnchorBottom/AnimationBottom/ButtonGameMode") as IXUIButton );
		if (this.m_ButtonGameMode == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom/ButtonGameMode is null!");
			this.m_ButtonGameMode = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_ButtonAdventure = ( GetUIObject("AnchorBottom/AnimationBottom/ButtonAdventure") as IXUIButton );
		if (this.m_ButtonAdventure == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom/ButtonAdventure is null!");
			this.m_ButtonAdventure = WidgetFactory.CreateWidget < IXUIButton >();
		}
	}
}
