/*
 * A dialog that only loads "DlgBackGround" on layer 10.
 */
using Client.UI.UICommon;

namespace Client.UI
{
    public class DlgBackGround : DlgBase<DlgBackGround, DlgBackGroundBehaviour>
    {
        public override string fileName { get { return "DlgBackGround"; } }
        public override int layer { get { return 10; } }
    }
}
