using UnityEngine;
using UnityEngine.SceneManagement;
using UILib.Export;
using Client.UI.ModuleSystem.UI;
using Client.UI.UICommon;
using Client.UI.Sound;
using Client.UI.Effect;
using Client.UI.AN;

/// <summary>
/// Behaviour of the tutorial hint; it has no fields, since the dialog looks up its button and label
/// by path.
/// </summary>
public class DlgTutorialBehaviour : DlgBehaviourBase
{
	public override void Init()
	{
		base.Init();
	}
}
