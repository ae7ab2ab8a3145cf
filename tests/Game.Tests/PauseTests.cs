/*
 * Covers the pause dialog opened from the top bar, the game-over popup and the Escape key. Each
 * test starts its own run, either through ClassicTests helpers or as a fresh GameRun with prefs.
 * Assertions read the host's screen text for which dialogs are open, Time.timeScale for whether
 * play runs, and the board, score, mute flag and animation by reflection. Some tests assign a
 * second run to the same variable, so each half begins from its own start rather than from the
 * first half's state.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The pause dialog, the game-over buttons and the back key.
    /// </summary>
    public class PauseTests
    {
        private const string Pause = "tap DlgTop/Anchor_TopRight/Button_Pause";

        private static float TimeScale(GameRun game)
        {
            // Read by reflection; the tests expect 0 while paused and 1 while playing.
            return (float)game.Static("UnityEngine.Time", "timeScale");
        }

        /// <summary>
        /// A classic round that ends at once: its saved board is full.
        /// </summary>
        private static GameRun GameOver()
        {
            GameRun game = ClassicTests.StartClassic(ClassicTests.Board(true));
            // Two seconds of play give the round time to end before the game-over popup is
            // checked.
            game.Run("wait 2");
            Assert.Contains("DlgGameOver", game.Screen);
            return game;
        }

        [Fact]
        public void PauseStopsTheRoundAndPlayGoesOn()
        {
            GameRun game = ClassicTests.StartClassic();
            game.Run(Pause);
            Assert.StartsWith("DlgPause", game.Screen);
            Assert.Equal(0f, TimeScale(game));
            game.Run("tap DlgPause/Anchor_Middle/Button_Play");
            Assert.DoesNotContain("DlgPause", game.Screen);
            Assert.Equal(1f, TimeScale(game));
        }

        [Fact]
        public void RestartStartsAFreshRoundOfTheSameMode()
        {
            // A tile at (3,0) and a saved score of 120 give the restart something to clear: the
            // board must end empty and the score at 0.
            GameRun game = ClassicTests.StartClassic(ClassicTests.Board(false, 3, 0, 4), "ClassicScore=120");
            game.Run(Pause);
            game.Run("tap DlgPause/Anchor_Middle/Button_restart");
            Assert.Empty(game.Board());
            Assert.Equal(0u, game.Static("Client.GameMain.PlayerRole", "singleton.Score"));
            Assert.Contains("DlgController", game.Screen);
            Assert.Equal(1f, TimeScale(game));
        }

        [Fact]
        public void HomeLeavesTheRoundAndClassicBringsItBack()
        {
            GameRun game = ClassicTests.StartClassic(ClassicTests.Board(false, 1, 0, 1, 2, 0, 1));
            // A single level 1 tile is dropped on (0,0) next to the level 1 tiles at (1,0) and
            // (2,0); coming back through the classic entry shows a level 2 at (0,0) and a score of
            // 30, so the merge and its score outlive the trip to the menu.
            game.SetGroup(1);
            game.Drop(0, 0);
            game.Run(Pause);
            game.Run("tap DlgPause/Anchor_Middle/Button_Home");
            Assert.StartsWith("DlgLogin", game.Screen);
            Assert.DoesNotContain("DlgController", game.Screen);
            game.Run("tap DlgLogin/Button_Entry/Button_ClassicEntry");
            Assert.Equal(2, game.Board()[(0, 0)]);
            Assert.Equal(30u, game.Static("Client.GameMain.PlayerRole", "singleton.Score"));
        }

        [Fact]
        public void SoundCheckboxInPauseMutesAndUnmutes()
        {
            GameRun game = ClassicTests.StartClassic();
            game.Run(Pause);
            game.Run("tap DlgPause/Anchor_Middle/Checkbox_Sound");
            // The same checkbox toggles the AudioManager's mute flag on and then off again.
            Assert.True((bool)game.Static("norroliaClient.Audio.AudioManager", "singleton.IsMuted"));
            game.Run("tap DlgPause/Anchor_Middle/Checkbox_Sound");
            Assert.False((bool)game.Static("norroliaClient.Audio.AudioManager", "singleton.IsMuted"));
        }

        [Fact]
        public void GameOverHomeGoesToTheMainMenuAndRestartPlaysAgain()
        {
            GameRun game = GameOver();
            game.Run("tap DlgGameOver/Popup/Button_ReStart");
            Assert.DoesNotContain("DlgGameOver", game.Screen);
            Assert.Contains("DlgController", game.Screen);
            Assert.Empty(game.Board());

            // A new run gives a second game-over, so the Home button is tested from a fresh popup.
            game = GameOver();
            game.Run("tap DlgGameOver/Popup/Button_Home");
            Assert.StartsWith("DlgLogin", game.Screen);
        }

        [Fact]
        public void GameOverShareRatingAndGameModeButtons()
        {
            GameRun game = GameOver();
            Assert.False(game.Visible("DlgGameOver/Popup/Button_Video"));
            game.Run("tap DlgGameOver/Popup/Button_Share");
            // The share button is seen only through the log line it produces, which the run
            // collects from Application.logMessageReceived.
            Assert.Contains(game.Log, line => line.StartsWith("PluginToolWrapper.ShowSharePlatformList"));
            game.Run("tap DlgGameOver/Popup/Button_GameCenter");
            Assert.Contains("Label_Text: Not available yet", game.Screen);
            // Button_0 closes the "Not available yet" tip before the game-mode button is tapped.
            game.Run("tap DlgTip/Anchor_Middle/Button_EnumGroup/Button_0");
            game.Run("tap DlgGameOver/AnchorBottom/AnimationBottom/ButtonGameMode");
            // The Animation component on the bottom bar records the clip it last played, which
            // must be "BottomDown".
            Assert.Equal("BottomDown", GameRun.Get(game.Component("DlgGameOver/AnchorBottom/AnimationBottom", "UnityEngine.Animation"), "LastPlayed"));
        }

        [Fact]
        public void BackKeyPausesARoundAndOnGameOverClosesTheTipThenGoesHome()
        {
            GameRun game = ClassicTests.StartClassic();
            game.Run("key Escape");
            Assert.StartsWith("DlgPause", game.Screen);

            game = GameOver();
            game.Run("tap DlgGameOver/Popup/Button_GameCenter");
            // Escape is held for 0.2 s with frames stepped and then released; this press closes
            // only the tip and leaves the popup, and the next one goes to the main menu.
            game.Hold("Escape", 0.2f);
            Assert.DoesNotContain("DlgTip", game.Screen);
            Assert.Contains("DlgGameOver", game.Screen);
            game.Run("key Escape");
            Assert.StartsWith("DlgLogin", game.Screen);
        }

        [Fact]
        public void MapInPauseAndAdventureOnGameOverOpenTheLevelMap()
        {
            GameRun game = ClassicTests.StartClassic();
            game.Run(Pause);
            game.Run("tap DlgPause/Anchor_Middle/Button_Map");
            Assert.Contains("DlgStart", game.Screen);
            Assert.Contains("DlgStepLimitLevel", game.Screen);
            Assert.DoesNotContain("DlgController", game.Screen);
            Assert.DoesNotContain("DlgLogin", game.Screen);

            game = GameOver();
            game.Run("tap DlgGameOver/AnchorBottom/AnimationBottom/ButtonAdventure");
            Assert.Contains("DlgStart", game.Screen);
            Assert.Contains("DlgStepLimitLevel", game.Screen);
            Assert.DoesNotContain("DlgGameOver", game.Screen);
        }

        [Fact]
        public void BackKeyOnTheStartPanelClosesTheBuyEnergyDialogThenGoesHome()
        {
            // Prefs mark the tutorial finished, set the step-limit first-show flag and give 4
            // energy before entering the step-limit panel.
            GameRun game = new GameRun(true, "IsTutorialFinished=1", "IsFirstShowStepLimitLevel=1", "Energy=4");
            game.Run("tap DlgLogin/Button_Entry/Button_StepLimitEntry");
            game.Run("tap DlgStart/Anchor_Top/Button_AddEnergy");
            Assert.Contains("DlgBuyEnergy", game.Screen);
            game.Hold("Escape", 0.2f);
            Assert.DoesNotContain("DlgBuyEnergy", game.Screen);
            Assert.Contains("DlgStart", game.Screen);
            game.Run("key Escape");
            Assert.StartsWith("DlgLogin", game.Screen);
            Assert.DoesNotContain("DlgStart", game.Screen);
        }
    }
}
