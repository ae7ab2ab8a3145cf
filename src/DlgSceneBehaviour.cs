/*
 * Binds three scene widgets, one picture and two groups, by path in Init, logging any null lookup
 * and falling back to a widget from WidgetFactory.CreateWidget.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UILib.Export;
using Client.UI.ModuleSystem.UI;
using Client.UI.UICommon;
using Client.UI.Sound;
using Client.UI.Effect;
using Client.UI.AN;

public class DlgSceneBehaviour : DlgBehaviourBase
{
	public IXUIGroup m_MergeLocation = null;
	public IXUIGroup m_ScoreLocation = null;
	public IXUIPicture m_Texture_qipan = null;

	public override void Init()
	{
		base.Init();
		// Fetched before the two groups although declared after them; none of these lookups uses
		// another's result.
		this.m_Texture_qipan = ( GetUIObject("Texture_qipan") as IXUIPicture );
		if (this.m_Texture_qipan == null)
		{
			UnityEngine.Debug.Log("Texture_qipan is null!");
			this.m_Texture_qipan = WidgetFactory.CreateWidget < IXUIPicture >();
		}
		this.m_MergeLocation = ( GetUIObject("MergeLocation") as IXUIGroup );
		if (this.m_MergeLocation == null)
		{
			UnityEngine.Debug.Log("MergeLocation is null!");
			this.m_MergeLocation = WidgetFactory.CreateWidget < IXUIGroup >();
		}
		this.m_ScoreLocation = ( GetUIObject("ScoreLocation") as IXUIGroup );
		if (this.m_ScoreLocation == null)
		{
			UnityEngine.Debug.Log("ScoreLocation is null!");
			this.m_ScoreLocation = WidgetFactory.CreateWidget < IXUIGroup >();
		}
	}
}
