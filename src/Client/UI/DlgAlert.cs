/*
 * Show puts the given message in the label and makes the dialog visible. The OK button hides it
 * again.
 */
using Client.UI.UICommon;

namespace Client.UI
{
    /// <summary>
    /// A message with an OK button that closes it.
    /// </summary>
    public class DlgAlert : DlgBase<DlgAlert, DlgAlertBehaviour>
    {
        public override string fileName { get { return "DlgAlert"; } }
        public override int layer { get { return -6; } }

        /// <summary>
        /// The button is found by its path under the dialog's behaviour, so the layout must keep
        /// Anchor_Middle/Button_OK.
        /// </summary>
        public override void RegisterEvent()
        {
            ((IXUIButton)uiBehaviour.GetUIObject("Anchor_Middle/Button_OK")).RegisterClickEventHandler(OnButtonOKClick);
        }

        public void Show(string text)
        {
            ((IXUILabel)uiBehaviour.GetUIObject("Anchor_Middle/Label_Text")).SetText(text);
            SetVisible(true);
        }

        private bool OnButtonOKClick(IXUIButton uiButton)
        {
            SetVisible(false);
            return true;
        }
    }
}
