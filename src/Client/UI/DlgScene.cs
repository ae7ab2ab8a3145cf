using Client.UI.UICommon;

namespace Client.UI
{
    /// <summary>
    /// The board picture behind the tiles.
    /// </summary>
    public class DlgScene : DlgBase<DlgScene, DlgSceneBehaviour>
    {
        public override string fileName { get { return "DlgScene"; } }
        public override int layer { get { return 5; } }
    }
}
