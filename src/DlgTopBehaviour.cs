using UnityEngine;
using UnityEngine.SceneManagement;
using UILib.Export;
using Client.UI.ModuleSystem.UI;
using Client.UI.UICommon;
using Client.UI.Sound;
using Client.UI.Effect;
using Client.UI.AN;

/// <summary>
/// Binds the classic round's top bar pause button; the field is non-null after Init.
/// </summary>
public class DlgTopBehaviour : DlgBehaviourBase
{
	public IXUIButton m_Button_Pause = null;

	public override void Init()
	{
		base.Init();
		this.m_Button_Pause = ( GetUIObject("Anchor_TopRight/Button_Pause") as IXUIButton );
		if (this.m_Button_Pause == null)
		{
			UnityEngine.Debug.Log("Anchor_TopRight/Button_Pause is null!");
			this.m_Button_Pause = WidgetFactory.CreateWidget < IXUIButton >();
		}
	}
}
