namespace Client.GameMain
{
    /// <summary>
    /// The tutorial round plays the board as the main game state does.
    /// </summary>
    class GameStateGameTutorial : GameStateMain
    {
    }
}
