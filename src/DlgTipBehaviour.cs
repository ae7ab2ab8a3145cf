using UnityEngine;
using UnityEngine.SceneManagement;
using UILib.Export;
using Client.UI.ModuleSystem.UI;
using Client.UI.UICommon;
using Client.UI.Sound;
using Client.UI.Effect;
using Client.UI.AN;

/// <summary>
/// Binds the tip pop-up's element group, under which titles, texts and buttons are created by
/// code; the field is non-null after Init.
/// </summary>
public class DlgTipBehaviour : DlgBehaviourBase
{
	public IXUIButton m_Button_EnumGroup = null;

	public override void Init()
	{
		base.Init();
		this.m_Button_EnumGroup = ( GetUIObject("Anchor_Middle/Button_EnumGroup") as IXUIButton );
		if (this.m_Button_EnumGroup == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/Button_EnumGroup is null!");
			this.m_Button_EnumGroup = WidgetFactory.CreateWidget < IXUIButton >();
		}
	}
}
