/*
 * Looks up the energy bar's add button, count label and countdown label under Anchor_Top when Init
 * runs, and keeps each in a public field for other code to read.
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
/// Binds the energy bar's count, refill countdown and add-energy button; every field is non-null
/// after Init.
/// </summary>
public class DlgEnergyBehaviour : DlgBehaviourBase
{
	public IXUIButton m_Button_AddEnergy = null;
	public IXUILabel m_Label_EnergyCount = null;
	public IXUILabel m_Label_Time = null;

	public override void Init()
	{
		base.Init();
		this.m_Button_AddEnergy = ( GetUIObject("Anchor_Top/Button_AddEnergy") as IXUIButton );
		// The as cast yields null both when nothing sits at the path and when the object there is
		// not a button; either case logs the path and a factory widget fills the field.
		if (this.m_Button_AddEnergy == null)
		{
			UnityEngine.Debug.Log("Anchor_Top/Button_AddEnergy is null!");
			this.m_Button_AddEnergy = WidgetFactory.CreateWidget < IXUIButton >();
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
	}
}
