using UnityEngine;
using UnityEngine.SceneManagement;
using UILib.Export;
using Client.UI.ModuleSystem.UI;
using Client.UI.UICommon;
using Client.UI.Sound;
using Client.UI.Effect;
using Client.UI.AN;

/// <summary>
/// Behaviour of the alert pop-up; it has no fields, since the dialog looks up its label and OK
/// button by path.
/// </summary>
public class DlgAlertBehaviour : DlgBehaviourBase
{
	public override void Init()
	{
		base.Init();
	}
}
