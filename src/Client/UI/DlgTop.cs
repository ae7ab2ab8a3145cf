using Client.UI.UICommon;
using norroliaClient.Platform;

namespace Client.UI
{
    /// <summary>
    /// The bar above a classic round, with its pause button.
    /// </summary>
    public class DlgTop : DlgBase<DlgTop, DlgTopBehaviour>
    {
        public override string fileName { get { return "DlgTop"; } }
        public override int layer { get { return -1; } }

        bool m_bCanPause = true;
        public bool CanPause
        {
            set { m_bCanPause = value; }
            get { return m_bCanPause; }
        }

        /// <summary>
        /// Each round's bar starts able to pause; the end of a classic round turns that off.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            m_bCanPause = true;
        }

        public override void RegisterEvent()
        {
            uiBehaviour.m_Button_Pause.RegisterClickEventHandler(OnButtonPauseClick);
        }

        bool OnButtonPauseClick(IXUIButton uiButton)
        {
            if (!m_bCanPause)
                return false;
            DlgPause.singleton.SetVisible(true);
            PluginToolWrapper.singleton.LogBehaviour(6, "");
            return true;
        }
    }
}
