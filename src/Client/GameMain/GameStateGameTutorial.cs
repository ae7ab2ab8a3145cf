using Client.Logic;

namespace Client.GameMain
{
    /// <summary>
    /// The tutorial round plays the board as the main game state does, with the tutorial's steps
    /// while it is not finished.
    /// </summary>
    class GameStateGameTutorial : GameStateMain
    {
        public override void OnEnter()
        {
            base.OnEnter();
            if (!TutorialManager.singleton.IsTutorialFinished)
            {
                TutorialManager.singleton.StartTutorial();
            }
        }

        public override void OnLeave()
        {
            base.OnLeave();
            TutorialManager.singleton.StopTutorial();
        }
    }
}
