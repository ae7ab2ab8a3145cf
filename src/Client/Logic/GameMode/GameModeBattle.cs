/*
 * Battle game mode reached through a lazily created shared instance; its Init runs only the
 * GameModeBase initialisation and adds nothing to it.
 */
namespace Client.Logic.GameMode
{
    class GameModeBattle : GameModeBase
    {
        private static GameModeBattle s_instance = null;

        public static GameModeBattle Singleton
        {
            get
            {
                if (null == s_instance)
                {
                    s_instance = new GameModeBattle();
                }
                return s_instance;
            }
        }

        public override void Init()
        {
            base.Init();
        }
    }

}
