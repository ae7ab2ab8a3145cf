using System.Collections.Generic;
using norroliaClient.Platform;

namespace Client.Platform
{
    /// <summary>
    /// Steps and score of the classic round being played, sent as one analytics event when it
    /// ends.
    /// </summary>
    public class UmengRecord : global::Common.Singleton<UmengRecord>
    {
        private int m_nStep;
        private uint m_uScore;

        public int Step
        {
            get { return m_nStep; }
            set { m_nStep = value; }
        }

        public uint Score
        {
            get { return m_uScore; }
            set { m_uScore = value; }
        }

        /// <summary>
        /// Sends "ClassicRound" with Step and Score, then starts a new record.
        /// </summary>
        public void SendToUmeng()
        {
            Dictionary<string, string> umengParam = new Dictionary<string, string>();
            umengParam["Step"] = m_nStep.ToString();
            umengParam["Score"] = m_uScore.ToString();
            PluginToolWrapper.singleton.UmengEvent("ClassicRound", umengParam);
            m_nStep = 0;
            m_uScore = 0;
        }
    }
}
