/*
 * Binds the step-limit round's widgets from fixed hierarchy paths during Init. Each lookup casts
 * the object found at a path to the expected interface. A null result, from either a missing node
 * or a different widget type, logs the path and substitutes a widget from
 * WidgetFactory.CreateWidget. Most widgets sit under Anchor_Top; the pause button and the start
 * banner use other anchors.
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
/// Binds the step-limit round's top bar: pause button, level and target labels, gold, score,
/// remaining steps, the score bar with its three reward markers, and the start banner.
/// </summary>
public class DlgStepLimitGameBehaviour : DlgBehaviourBase
{
	/// <summary>
	/// The only field found under Anchor_TopRight; every other top-bar widget here uses Anchor_Top.
	/// </summary>
	public IXUIButton m_Button_Pause = null;
	public IXUILabel m_LabelLevelNum = null;
	public IXUILabel m_LabelTargetNum = null;
	public IXUILabel m_Label_Gold = null;
	public IXUILabel m_Label_Score = null;
	public IXUILabel m_Label_StepCount = null;
	/// <summary>
	/// Score bar; the three gift buttons below are its children, at ProgressScore/ButtonGiftOne,
	/// ButtonGiftTwo and ButtonGiftThree.
	/// </summary>
	public IXUIProgress m_ProgressScore = null;
	public IXUIButton m_ButtonGiftOne = null;
	public IXUIButton m_ButtonGiftTwo = null;
	public IXUIButton m_ButtonGiftThree = null;
	/// <summary>
	/// Start banner group under Anchor_Middle holding the two sprites m_SpriteJelly and m_SpriteGo.
	/// </summary>
	public IXUIGroup m_ItemStart = null;
	public IXUISprite m_SpriteJelly = null;
	public IXUISprite m_SpriteGo = null;

	public override void Init()
	{
		base.Init();
		// Each log message repeats its lookup path, so a renamed hierarchy node needs both strings
		// edited.
		this.m_Button_Pause = ( GetUIObject("Anchor_TopRight/Button_Pause") as IXUIButton );
		if (this.m_Button_Pause == null)
		{
			UnityEngine.Debug.Log("Anchor_TopRight/Button_Pause is null!");
			this.m_Button_Pause = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_LabelLevelNum = ( GetUIObject("Anchor_Top/LabelLevelNum") as IXUILabel );
		if (this.m_LabelLevelNum == null)
		{
			UnityEngine.Debug.Log("Anchor_Top/LabelLevelNum is null!");
			this.m_LabelLevelNum = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_LabelTargetNum = ( GetUIObject("Anchor_Top/LabelTargetNum") as IXUILabel );
		if (this.m_LabelTargetNum == null)
		{
			UnityEngine.Debug.Log("Anchor_Top/LabelTargetNum is null!");
			this.m_LabelTargetNum = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_Label_Gold = ( GetUIObject("Anchor_Top/Label_Gold") as IXUILabel );
		if (this.m_Label_Gold == null)
		{
			UnityEngine.Debug.Log("Anchor_Top/Label_Gold is null!");
			this.m_Label_Gold = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_Label_Score = ( GetUIObject("Anchor_Top/Label_Score") as IXUILabel );
		if (this.m_Label_Score == null)
		{
			UnityEngine.Debug.Log("Anchor_Top/Label_Score is null!");
			this.m_Label_Score = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_Label_StepCount = ( GetUIObject("Anchor_Top/Label_StepCount") as IXUILabel );
		if (this.m_Label_StepCount == null)
		{
			UnityEngine.Debug.Log("Anchor_Top/Label_StepCount is null!");
			this.m_Label_StepCount = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_ProgressScore = ( GetUIObject("Anchor_Top/ProgressScore") as IXUIProgress );
		if (this.m_ProgressScore == null)
		{
			UnityEngine.Debug.Log("Anchor_Top/ProgressScore is null!");
			this.m_ProgressScore = WidgetFactory.CreateWidget < IXUIProgress >();
		}
		// The gift buttons are resolved by full path, not through m_ProgressScore, so they bind
		// even when the progress lookup above fell back.
		this.m_ButtonGiftOne = ( GetUIObject("Anchor_Top/ProgressScore/ButtonGiftOne") as IXUIButton );
		if (this.m_ButtonGiftOne == null)
		{
			UnityEngine.Debug.Log("Anchor_Top/ProgressScore/ButtonGiftOne is null!");
			this.m_ButtonGiftOne = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_ButtonGiftTwo = ( GetUIObject("Anchor_Top/ProgressScore/ButtonGiftTwo") as IXUIButton );
		if (this.m_ButtonGiftTwo == null)
		{
			UnityEngine.Debug.Log("Anchor_Top/ProgressScore/ButtonGiftTwo is null!");
			this.m_ButtonGiftTwo = WidgetFactory.CreateWidget < IXUIButton >();
		}
		this.m_ButtonGiftThree = ( GetUIObject("Anchor_Top/ProgressScore/ButtonGiftThree") as IXUIButton );
		if (this.m_ButtonGiftThree == null)
		{
			UnityEngine.Debug.Log("Anchor_Top/ProgressScore/ButtonGiftThree is null!");
			this.m_ButtonGiftThree = WidgetFactory.CreateWidget < IXUIButton >();
		}
		// Banner lookups; the two sprite paths repeat ItemStart, so renaming that node breaks all
		// three.
		this.m_ItemStart = ( GetUIObject("Anchor_Middle/ItemStart") as IXUIGroup );
		if (this.m_ItemStart == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/ItemStart is null!");
			this.m_ItemStart = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_SpriteJelly = ( GetUIObject("Anchor_Middle/ItemStart/SpriteJelly") as IXUISprite );
		if (this.m_SpriteJelly == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/ItemStart/SpriteJelly is null!");
			this.m_SpriteJelly = WidgetFactory.CreateWidget < IXUISprite >();
		}
		this.m_SpriteGo = ( GetUIObject("Anchor_Middle/ItemStart/SpriteGo") as IXUISprite );
		if (this.m_SpriteGo == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/ItemStart/SpriteGo is null!");
			this.m_SpriteGo = WidgetFactory.CreateWidget < IXUISprite >();
		}
	}
}
