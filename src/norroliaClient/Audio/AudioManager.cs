using UnityEngine;

namespace norroliaClient.Audio
{
    /// <summary>
    /// Sound and music. There is no sound device: it records what would play. The mute switch is
    /// kept in PlayerPrefs ("IsMuted").
    /// </summary>
    public class AudioManager : global::Common.Singleton<AudioManager>
    {
        private const string MutedKey = "IsMuted";

        private string m_strCurrentMusic;
        private string m_strLastSound;

        /// <summary>
        /// The music last started with PlayMusic, or null.
        /// </summary>
        public string CurrentMusic
        {
            get { return m_strCurrentMusic; }
        }

        /// <summary>
        /// The sound last played with Play while not muted, or null.
        /// </summary>
        public string LastSound
        {
            get { return m_strLastSound; }
        }

        public bool IsMuted
        {
            get { return PlayerPrefs.GetInt(MutedKey, 0) != 0; }
            set { PlayerPrefs.SetInt(MutedKey, value ? 1 : 0); }
        }

        /// <summary>
        /// Plays a sound once; while muted nothing plays.
        /// </summary>
        public void Play(string name)
        {
            if (IsMuted)
            {
                return;
            }
            m_strLastSound = name;
        }

        /// <summary>
        /// Switches the background music. It is recorded even while muted, so unmuting resumes it.
        /// </summary>
        public void PlayMusic(string name)
        {
            m_strCurrentMusic = name;
        }

        /// <summary>
        /// Fades the background music out and back in (times in seconds). Without a sound device
        /// there is no volume to fade, and the music stays the same.
        /// </summary>
        public void FadeToBgMusic(float fadeOutTime, float fadeInTime)
        {
        }
    }
}
