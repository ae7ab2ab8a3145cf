using Client.UI.UICommon;

namespace Client.UI
{
    /// <summary>
    /// Shows one tutorial hint over the screen; a tap on it hides it and tells the tutorial.
    /// </summary>
    public class DlgTutorial : DlgBase<DlgTutorial, DlgTutorialBehaviour>
    {
        public override string fileName { get { return "DlgTutorial"; } }
        public override int layer { get { return -5; } }

        public override void RegisterEvent()
        {
            ((IXUIButton)uiBehaviour.GetUIObject("Button_Tip")).RegisterClickEventHandler(OnButtonTipClick);
        }

        public void ShowTip(string text)
        {
            ((IXUILabel)uiBehaviour.GetUIObject("Button_Tip/Label_Tip")).SetText(text);
            SetVisible(true);
        }

        private bool OnButtonTipClick(IXUIButton uiButton)
        {
            SetVisible(false);
            Logic.TutorialManager.singleton.OnTipTapped();
            return true;
        }
    }
}
