/*
 * Shows the player's energy count and refill countdown, drives EnergyManager's timer from this
 * dialog's per-frame Update, and opens DlgBuyEnergy from the add button.
 */
using Client.Logic;
using UnityEngine;
using Common;
using Client.GameMain;
using Client.UI.UICommon;
using Client.Data;

namespace Client.UI
{
	public class DlgEnergy : DlgBase<DlgEnergy, DlgEnergyBehaviour>
	{
		public override string fileName { get { return "DlgEnergy"; } }
		public override int layer { get { return 1; } }

		protected override void OnShow()
		{
			base.OnShow();
			// The add button is set only when the dialog is shown: hidden at exactly maximum
			// energy, visible otherwise. Update refreshes only the two labels.
			if (Singleton<EnergyManager>.singleton.CurrentEnergy == Singleton<EnergyManager>.singleton.MaxEnergy)
				uiBehaviour.m_Button_AddEnergy.SetVisible(false);
			else
				uiBehaviour.m_Button_AddEnergy.SetVisible(true);

		}
		public override void Update()
		{
			Singleton<EnergyManager>.singleton.Update();
			uiBehaviour.m_Label_EnergyCount.SetText(Singleton<EnergyManager>.singleton.CurrentEnergy.ToString());
			uiBehaviour.m_Label_Time.SetText(Singleton<EnergyManager>.singleton.TimeLeft);
		}
		public override void RegisterEvent()
		{
			uiBehaviour.m_Button_AddEnergy.RegisterClickEventHandler(OnButtonAddEnergyClick);
		}
		private bool OnButtonAddEnergyClick(IXUIButton uibutton)
		{
			DlgBuyEnergy.singleton.SetVisible(true);
			return true;
		}

	}
}
