/*
 * Holds the values for game modes, game states, level states and items. Many names are aliases
 * that share a value, so aliases compare equal.
 */
namespace Client.Common
{
    public enum EnumGameModeType
    {
        None = 0,
        Tutorial = 1,
        Classic = 2,
        /// <summary>
        /// These names equal Classic, so a switch case on Classic also catches them.
        /// </summary>
        ClassicRound = Classic,
        TimeLimited = Classic,
        TimeLimit = Classic,
        StepLimited = 3,
        StepLimit = StepLimited,
        eGameMode_StepLimit = StepLimited,
        eMode_Tool = StepLimited,
        Battle = 4,
    }

    public enum EnumGameState
    {
        None = 0,
        Login = 1,
        /// <summary>
        /// Start and MainMenu equal Login, so a change to MainMenu enters the Login state.
        /// </summary>
        Start = Login,
        MainMenu = Login,
        Game = 2,
        GameOver = 3,
        eGameState_FreeTimeStepLimit = GameOver,
        GameLevelFinish = GameOver,
        GameTutorial = 4,
    }

    public enum EnumLevelState
    {
        eLevelState_Finished = 0,
        COMPLETED = eLevelState_Finished,
        eLevelState_InProgree = 1,
        INPROCESS = eLevelState_InProgree,
        eLevelState_Unreached = 2,
        LOCK = eLevelState_Unreached,
    }

    public enum EItemID
    {
        ITEM_SPINEL = 101,
        ITEM_BULLDOZER = 102,
        ITEM_SWITCH = 103,
    }

    public enum EnumItemType
    {
        /// <summary>
        /// Each item type equals its item id, so casting to int gives 101, 102 or 103.
        /// </summary>
        Item1 = EItemID.ITEM_SPINEL,
        Item2 = EItemID.ITEM_BULLDOZER,
        Item3 = EItemID.ITEM_SWITCH,
    }
}
