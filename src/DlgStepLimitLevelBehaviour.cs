/*
 * Binds the level map's widgets, all found under Anchor_Middle, during Init. Each path result is
 * cast to its widget interface. A null result logs the path and is replaced by a WidgetFactory
 * widget.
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
/// Binds the level map's list of level items, the target marker with its label and sprites, and
/// the three map animations; every field is non-null after Init.
/// </summary>
public class DlgStepLimitLevelBehaviour : DlgBehaviourBase
{
	/// <summary>
	/// Level list, bound through an IXUIList cast; an object of another widget type at that path
	/// counts as missing.
	/// </summary>
	public IXUIList m_LevelList = null;
	/// <summary>
	/// Target marker group; the next three fields are its children under Anchor_Middle/ItemTarget.
	/// </summary>
	public IXUIGroup m_ItemTarget = null;
	public IXUISprite m_SpriteTarget_ZH = null;
	public IXUILabel m_LabelTargetNum = null;
	public IXUISprite m_SpriteTargetSelect = null;
	/// <summary>
	/// Three groups that are siblings directly under Anchor_Middle, each looked up by its own
	/// lowercase node name exactly as spelled.
	/// </summary>
	public IXUIGroup m_maptarget = null;
	public IXUIGroup m_mapkaishi = null;
	public IXUIGroup m_mapstart = null;

	public override void Init()
	{
		base.Init();
		this.m_LevelList = ( GetUIObject("Anchor_Middle/LevelList") as IXUIList );
		if (this.m_LevelList == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/LevelList is null!");
			this.m_LevelList = WidgetFactory.CreateWidget < IXUIList >();
		}
		this.m_ItemTarget = ( GetUIObject("Anchor_Middle/ItemTarget") as IXUIGroup );
		if (this.m_ItemTarget == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/ItemTarget is null!");
			this.m_ItemTarget = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		// Children of ItemTarget are resolved by full path, so they bind even if the ItemTarget
		// lookup above fell back.
		this.m_SpriteTarget_ZH = ( GetUIObject("Anchor_Middle/ItemTarget/SpriteTarget_ZH") as IXUISprite );
		if (this.m_SpriteTarget_ZH == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/ItemTarget/SpriteTarget_ZH is null!");
			this.m_SpriteTarget_ZH = WidgetFactory.CreateWidget < IXUISprite >();
		}
		this.m_LabelTargetNum = ( GetUIObject("Anchor_Middle/ItemTarget/LabelTargetNum") as IXUILabel );
		if (this.m_LabelTargetNum == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/ItemTarget/LabelTargetNum is null!");
			this.m_LabelTargetNum = WidgetFactory.CreateWidget < IXUILabel >();
		}
		this.m_SpriteTargetSelect = ( GetUIObject("Anchor_Middle/ItemTarget/SpriteTargetSelect") as IXUISprite );
		if (this.m_SpriteTargetSelect == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/ItemTarget/SpriteTargetSelect is null!");
			this.m_SpriteTargetSelect = WidgetFactory.CreateWidget < IXUISprite >();
		}
		// The map group lookups end Init; none of them depends on the fields set before.
		this.m_maptarget = ( GetUIObject("Anchor_Middle/maptarget") as IXUIGroup );
		if (this.m_maptarget == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/maptarget is null!");
			this.m_maptarget = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_mapkaishi = ( GetUIObject("Anchor_Middle/mapkaishi") as IXUIGroup );
		if (this.m_mapkaishi == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/mapkaishi is null!");
			this.m_mapkaishi = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_mapstart = ( GetUIObject("Anchor_Middle/mapstart") as IXUIGroup );
		if (this.m_mapstart == null)
		{
			UnityEngine.Debug.Log("Anchor_Middle/mapstart is null!");
			this.m_mapstart = WidgetFactory.CreateWidget < IXUIGroup >();
		}
	}
}
