/*
 * Init sets the text once to the localized "NotEnoughEnergy" string, so each later show keeps it.
 * The close button hides the dialog.
 */
using Client.Data;
using Client.UI.UICommon;

namespace Client.UI
{
    /// <summary>
    /// Tells that energy is short; its close button closes it.
    /// </summary>
    public class DlgBuyEnergy : DlgBase<DlgBuyEnergy, DlgBuyEnergyBehaviour>
    {
        public override string fileName { get { return "DlgBuyEnergy"; } }
        public override int layer { get { return -4; } }

        public override void Init()
        {
            base.Init();
            ((IXUILabel)uiBehaviour.GetUIObject("Anchor_Middle/Label_Text")).SetText(MultiLanguageMgr.GetText("NotEnoughEnergy"));
        }

        /// <summary>
        /// Only the close button has a handler; nothing in this dialog spends or buys anything.
        /// </summary>
        public override void RegisterEvent()
        {
            ((IXUIButton)uiBehaviour.GetUIObject("Anchor_Middle/Button_Close")).RegisterClickEventHandler(OnButtonCloseClick);
        }

        private bool OnButtonCloseClick(IXUIButton uiButton)
        {
            SetVisible(false);
            return true;
        }
    }
}
