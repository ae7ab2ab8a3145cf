namespace Client.Data
{
    /// <summary>
    /// Names of the sounds the game plays at fixed moments.
    /// </summary>
    public class ConfigMgr : global::Common.Singleton<ConfigMgr>
    {
        /// <summary>Music of the menus.</summary>
        public string Music_BGM
        {
            get { return "bgm_menu"; }
        }

        /// <summary>Music during a game.</summary>
        public string Music_BgmInGame
        {
            get { return "bgm_game"; }
        }

        public string Music_DragItemBegin
        {
            get { return "drag_begin"; }
        }

        public string Music_DragItemEnd
        {
            get { return "drag_end"; }
        }

        public string Music_Switch
        {
            get { return "group_switch"; }
        }
    }
}
