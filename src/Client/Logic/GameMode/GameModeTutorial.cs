/*
 * Tutorial game mode reached through a lazily created shared instance. It keeps the GameModeBase
 * behaviour and, after the base step handling, passes every finished step on to TutorialManager.
 */
using Client.Common;
using Client.GameMain;
using norroliaClient.Audio;

namespace Client.Logic.GameMode
{
    class GameModeTutorial : GameModeBase
    {
        private static GameModeTutorial s_instance = null;

        public static GameModeTutorial Singleton
        {
            get
            {
                if (null == s_instance)
                {
                    s_instance = new GameModeTutorial();
                }
                return s_instance;
            }
        }

        public override void OnEachStepFinish()
        {
            base.OnEachStepFinish();
            global::Common.Singleton<TutorialManager>.singleton.OnEachStepFinish();
        }
    }
}
