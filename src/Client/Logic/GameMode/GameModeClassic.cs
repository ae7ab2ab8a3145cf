/*
 * Classic game mode, reached through a lazily created shared instance, that adds analytics and
 * audio to GameModeBase. Each finished step increments the recorded step counter. On finish it
 * blocks pausing in the top dialog, copies the player's score into the record, plays the win
 * sound, fades back to the background music and sends the record.
 */
using Client.Common;
using Client.Platform;
using Client.UI;
using Client.UI.UICommon;
using norroliaClient.Audio;

namespace Client.Logic.GameMode
{
    class GameModeClassic : GameModeBase
    {
        private static GameModeClassic s_instance = null;

        public static GameModeClassic Singleton
        {
            get
            {
                if (null == s_instance)
                {
                    s_instance = new GameModeClassic();
                }
                return s_instance;
            }
        }

        public override void OnEachStepFinish()
        {
            base.OnEachStepFinish();
            UmengRecord.singleton.Step++;
        }

        public override void Finish()
        {
            base.Finish();

            UI.UICommon.DlgBase<DlgTop, DlgTopBehaviour>.singleton.CanPause = false;

            UmengRecord.singleton.Score = GameMain.PlayerRole.singleton.Score;

            AudioManager.singleton.Play("event_game_win");
            AudioManager.singleton.FadeToBgMusic(0.5f, 0.1f);

            // Sending comes last so the record already holds the final score copied above.
            UmengRecord.singleton.SendToUmeng();
        }
    }
}
