/*
 * Init fills each field by looking up a path under the dialog with GetUIObject and casting it to
 * the field's widget interface. When the cast yields null, Init logs the path and assigns a widget
 * from WidgetFactory instead. Code that reads these fields after Init therefore needs no null
 * checks, even when the prefab has changed. Lookups run in declaration order, after base.Init.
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
/// Binds the level-lost screen's level label, pop-up buttons and bottom bar; every field is
/// non-null after Init.
/// </summary>
public class DlgStepLimitLostBehaviour : DlgBehaviourBase
{
	public IXUILabel m_LabelLevelNum = null;
	public IXUIButton m_Button_Share = null;
	public IXUIButton m_Button_Video = null;
	public IXUIButton m_ButtonRetry = null;
	public IXUIButton m_ButtonClose = null;
	public IXUIGroup m_AnimationBottom = null;
	public IXUIButton m_ButtonGameMode = null;
	public IXUIButton m_ButtonClassic = null;

	public override void Init()
	{
		// The base class's setup runs before any lookup below.
		base.Init();
		// The as cast gives null both when nothing exists at the path and when the object there is
		// not a label. Either way, the fallback below takes over.
		this.m_LabelLevelNum = ( GetUIObject("Popup/Anchor_Middle/LabelLevelNum") as IXUILabel );
		if (this.m_LabelLevelNum == null)
		{
			// This is logged only as a message, not as an error, and Init carries on with the
			// remaining widgets.
			UnityEngine.Debug.Log("Popup/Anchor_Middle/LabelLevelNum is null!");
			this.m_LabelLevelNum = WidgetFactory.CreateWidget < IXUILabel >();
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
		this.m_ButtonRetry = ( GetUIObject("Popup/ButtonRetry") as IXUIButton );
		if (this.m_ButtonRetry == null)
		{
			UnityEngine.Debug.Log("Popup/ButtonRetry is null!");
			this.m_ButtonRetry = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_ButtonClose = ( GetUIObject("Popup/ButtonClose") as IXUIButton );
		if (this.m_ButtonClose == null)
		{
			UnityEngine.Debug.Log("Popup/ButtonClose is null!");
			this.m_ButtonClose = WidgetFactory.CreateWidget < IXUIButton >();
		}
		// The bottom bar and the two buttons inside it are looked up by their own full paths. The
		// buttons still resolve even if the group itself had to be replaced.
		this.m_AnimationBottom = ( GetUIObject("AnchorBottom/AnimationBottom") as IXUIGroup );
		if (this.m_AnimationBottom == null)
		{
			UnityEngine.Debug.Log("AnchorBottom/AnimationBottom is null!");
			this.m_AnimationBottom = WidgetFactory.CreateWidget < IXUIGroup >();
		}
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
