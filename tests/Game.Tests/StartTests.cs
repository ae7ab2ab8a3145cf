/*
 * Checks what a fresh run shows and does on the main menu: the dialogs prepared up front, the
 * sound toggle and its saved setting, sharing, the step-limit bubble around the PvP entry, and the
 * quit prompt on Escape. The tests observe the game only through the host's screen text,
 * GameObject visibility and singleton members read by reflection.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The start and the main menu.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// The button's Sprite_SoundOn and Sprite_SoundOff children show which sound state is set.
        /// </summary>
        private const string Sound = "DlgLogin/AnchorBottom/AnimationBottom/ButtonSound";

        [Fact]
        public void StartShowsTheMainMenuWithTheOtherDialogsLoadedAndHidden()
        {
            GameRun game = new GameRun();
            // Carriage returns are stripped so the first-line check holds with either line ending.
            Assert.StartsWith("DlgLogin\n", game.Screen.Replace("\r", ""));
            Assert.Contains("[Button_Entry/Button_ClassicEntry]", game.Screen);
            foreach (string dlg in new[] { "DlgStart", "DlgStepLimitLevel", "DlgController", "DlgGameOver", "DlgStepLimitLost", "DlgStepLimitVictory", "DlgBackGround", "DlgScene", "DlgTop", "DlgTip" })
            {
                // Prepared while absent from the screen text means loaded but hidden; the dialog
                // name is the failure message, so a failure names the dialog.
                Assert.True((bool)game.Static("Client.UI." + dlg, "singleton.Prepared"), dlg);
                Assert.DoesNotContain(dlg, game.Screen);
            }
            Assert.Equal("bgm_menu", game.Static("norroliaClient.Audio.AudioManager", "singleton.CurrentMusic"));
        }

        [Fact]
        public void EveryViewHoldsEveryPathItsBehaviourBinds()
        {
            GameRun game = new GameRun();
            foreach (string dlg in new[] { "DlgPause", "DlgBuyEnergy", "DlgTutorial", "DlgAlert", "DlgEnergy", "DlgStepLimitGame" })
            {
                object dialog = game.Static("Client.UI." + dlg, "singleton");
                // These dialogs are loaded by hand; any log line ending in "is null!" during
                // loading counts as a path the view lacks.
                dialog.GetType().GetMethod("Load").Invoke(dialog, null);
            }
            Assert.DoesNotContain(game.Log, line => line.EndsWith("is null!"));
        }

        [Fact]
        public void SoundButtonMutesAndTheSettingSurvivesARestart()
        {
            GameRun game = new GameRun();
            Assert.True(game.Visible(Sound + "/Sprite_SoundOn"));
            game.Run("tap " + Sound);
            Assert.False(game.Visible(Sound + "/Sprite_SoundOn"));
            Assert.True(game.Visible(Sound + "/Sprite_SoundOff"));
            Assert.True((bool)game.Static("norroliaClient.Audio.AudioManager", "singleton.IsMuted"));

            // fresh: false keeps PlayerPrefs, so the mute set by the first run must still hold.
            GameRun restarted = new GameRun(fresh: false);
            Assert.True((bool)restarted.Static("norroliaClient.Audio.AudioManager", "singleton.IsMuted"));
            Assert.True(restarted.Visible(Sound + "/Sprite_SoundOff"));
            restarted.Run("tap " + Sound);
            Assert.True(restarted.Visible(Sound + "/Sprite_SoundOn"));
            Assert.False((bool)restarted.Static("norroliaClient.Audio.AudioManager", "singleton.IsMuted"));
        }

        [Fact]
        public void ShareButtonReachesTheShareStandIn()
        {
            GameRun game = new GameRun();
            game.Run("tap DlgLogin/AnchorBottom/AnimationBottom/ButtonShare");
            Assert.Contains(game.Log, line => line.StartsWith("PluginToolWrapper.ShowSharePlatformList"));
        }

        [Fact]
        public void PvPShowsItsBubbleAndHoldsTheOtherEntriesUntilItHides()
        {
            GameRun game = new GameRun();
            game.Run("tap DlgLogin/Button_Entry/Button_PvPEntry");
            game.Run("wait 1");
            // One second after tapping PvP the bubble's text shows; while it does, the classic and
            // step-limit entries and Escape all leave the menu as it is.
            Assert.True(game.Visible("DlgLogin/Button_Entry/Button_StepLimitEntry/Group_Dlg/Lab_DlgContent"));
            game.Run("tap DlgLogin/Button_Entry/Button_ClassicEntry");
            game.Run("tap DlgLogin/Button_Entry/Button_StepLimitEntry");
            game.Run("key Escape");
            // The first line is trimmed because it may still end in a carriage return.
            Assert.Equal("DlgLogin", game.Screen.Split('\n')[0].Trim());
            Assert.DoesNotContain("DlgTip", game.Screen);

            // After another 1.5 s the bubble is gone and the classic entry leaves the menu again.
            game.Run("wait 1.5");
            Assert.False(game.Visible("DlgLogin/Button_Entry/Button_StepLimitEntry/Group_Dlg"));
            game.Run("tap DlgLogin/Button_Entry/Button_ClassicEntry");
            Assert.DoesNotContain("DlgLogin", game.Screen);
        }

        [Fact]
        public void BubbleComesAndGoesByItself()
        {
            // The first frame rolls for the bubble with even odds; it hides two seconds later.
            string bubble = "DlgLogin/Button_Entry/Button_StepLimitEntry/Group_Dlg";
            GameRun game = new GameRun();
            // With even odds, 21 runs in a row without the bubble happen about once in two million
            // tries.
            for (int i = 0; i < 20 && !game.Visible(bubble); i++)
            {
                game = new GameRun();
            }
            Assert.True(game.Visible(bubble));
            // 2.5 s is past the two seconds after which the bubble hides.
            game.Run("wait 2.5");
            Assert.False(game.Visible(bubble));
        }

        [Fact]
        public void BackKeyAsksToQuitAndOkEndsTheProgram()
        {
            GameRun game = new GameRun();
            game.Run("wait 1");
            game.Run("key Escape");
            Assert.Contains("Quit the game?", game.Screen);
            Assert.False(game.HasQuit);
            // Button_0 is the tip's confirming button; HasQuit is read from the host session.
            game.Run("tap DlgTip/Anchor_Middle/Button_EnumGroup/Button_0");
            Assert.True(game.HasQuit);
        }
    }
}
