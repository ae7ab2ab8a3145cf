/*
 * Binds the pause dialog's controls under Anchor_Middle, four buttons and one sound checkbox, to
 * public fields in Init. Each is found by path through GetUIObject and cast with as, and a null
 * result is logged and replaced by a widget from WidgetFactory.CreateWidget.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UILib.Export;
using Client.UI.ModuleSystem.UI;
using Client.UI.UICommon;
using Client.UI.Sound;
using Client.UI.Effect;
using Client.UI.AN;

public class DlgPauseBehaviour : DlgBehaviourBase
{
	public IXUIButton m_Button_Play = null;
	public IXUIButton m_Button_restart = null;
	public IXUIButton m_Button_Home = null;
	public IXUICheckBox m_Checkbox_Sound = null;
	public IXUIButton m_Button_Map = null;

	public override void Init()
	{
		base.Init();
		// Lookups start only after base.Init has run.
		this.m_Button_Play = ( GetUIObject("Anchor_Middle/Button_Play") as IXUIButton );
		if (this.m_Button_Play == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/Button_Play is null!");
			this.m_Button_Play = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_Button_restart = ( GetUIObject("Anchor_Middle/Button_restart") as IXUIButton );
		if (this.m_Button_restart == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/Button_restart is null!");
			this.m_Button_restart = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_Button_Home = ( GetUIObject("Anchor_Middle/Button_Home") as IXUIButton );
		if (this.m_Button_Home == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/Button_Home is null!");
			this.m_Button_Home = WidgetFactory.CreateWidget < IXUIButton >();
		}
		// Bound as IXUICheckBox, the only control in this dialog not bound as a button; a found
		// object of another type also lands in the null branch because of the as cast.
		this.m_Checkbox_Sound = ( GetUIObject("Anchor_Middle/Checkbox_Sound") as IXUICheckBox );
		if (this.m_Checkbox_Sound == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/Checkbox_Sound is null!");
			this.m_Checkbox_Sound = WidgetFactory.CreateWidget < IXUICheckBox >();
		}
		this.m_Button_Map = ( GetUIObject("Anchor_Middle/Button_Map") as IXUIButton );
		if (this.m_Button_Map == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/Button_Map is null!");
			this.m_Button_Map = WidgetFactory.CreateWidget < IXUIButton >();
		}
	}
}
