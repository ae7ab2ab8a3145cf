using Client.UI.UICommon;

namespace Client.UI
{
    public class DlgPause : DlgBase<DlgPause, DlgPauseBehaviour>
    {
        public override string fileName { get { return "DlgPause"; } }
        public override int layer { get { return -4; } }
    }
}
