using UnityEngine;
using UnityEngine.SceneManagement;
using UILib.Export;
using Client.UI.ModuleSystem.UI;
using Client.UI.UICommon;
using Client.UI.Sound;
using Client.UI.Effect;
using Client.UI.AN;

/// <summary>
/// Behaviour of the background screen; the code reaches none of its widgets, so it has no fields.
/// </summary>
public class DlgBackGroundBehaviour : DlgBehaviourBase
{
	public override void Init()
	{
		base.Init();
	}
}
