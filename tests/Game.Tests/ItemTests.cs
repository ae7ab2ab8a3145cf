/*
 * Drives the level mode's item tools end to end. Each test resumes a level on a saved board with
 * chosen prefs, taps an item button, then picks cells through the full-screen item layer. It then
 * reads the board, the item stock kept in PlayerPrefs and the player's gold. Cells are named by
 * (x, u) as GameRun.Board keys them, and a cell becomes a tap by projecting its world position
 * through the main camera. Tests that wait before reading the board give the tool's effect time to
 * finish.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The item panel of the level mode: change colour, destroy one tile, switch two tiles.
    /// </summary>
    public class ItemTests
    {
        /// <summary>
        /// Prefix for tapping a button of the item panel; the button name is appended, as in Items
        /// + "Button_Switch".
        /// </summary>
        private const string Items = "tap DlgController/Anchor_BottomLeft/Items/";

        /// <summary>
        /// Level 1 resumed on a saved board of "x,u,level" cells.
        /// </summary>
        private static GameRun Level(string[] prefs, params int[] cells)
        {
            // Each triple of cells becomes one "x,u,level,0,0;" record, so cells 0,0,1, 1,0,2 give
            // "0,0,1,0,0;1,0,2,0,0;"; a length that is not a multiple of three throws
            // IndexOutOfRangeException on the last partial triple.
            string board = "";
            for (int i = 0; i < cells.Length; i += 3)
            {
                board += cells[i] + "," + cells[i + 1] + "," + cells[i + 2] + ",0,0;";
            }
            GameRun game = StepLimitTests.Resumed(1, 0, 20, board, prefs);
            // The level's controller must be on screen before any item button is tapped.
            Assert.Contains("DlgController", game.Screen);
            return game;
        }

        private static string TapCell(GameRun game, int x, int u)
        {
            // The tap goes to the FullScreen_ItemUse layer at the screen point of the cell's
            // centre; this is the layer that other tests find shown while a tool is active and
            // hidden otherwise.
            return game.Run("tap DlgController/FullScreen_ItemUse " + game.ScreenPoint(game.CellWorld(x, u)));
        }

        private static int Stock(GameRun game, int id)
        {
            // An id with no saved key reads as 0; ids 101, 102 and 103 are the change-colour,
            // destroy and switch items in these tests.
            return (int)game.Call("UnityEngine.PlayerPrefs", "GetInt", "Item" + id, 0);
        }

        private static uint Gold(GameRun game)
        {
            // Gold is unboxed as uint, which is why the assertions compare with literals such as
            // 5000u.
            return (uint)game.Static("Client.GameMain.PlayerRole", "singleton.Gold");
        }

        [Fact]
        public void ChangeColourTurnsATileIntoAnotherLevelAndMergesFollow()
        {
            // A level 1 tile at (0,0) beside level 2 tiles at (1,0) and (2,0), with one
            // change-colour item in stock and 5000 gold.
            GameRun game = Level(new[] { "Item101=1", "Gold=5000" }, 0, 0, 1, 1, 0, 2, 2, 0, 2);
            Assert.Contains("LabelChangeColorNum: 1", game.Screen);
            game.Run(Items + "Button_ChgClr");
            TapCell(game, 0, 0);
            Assert.NotEqual(1, game.Board()[(0, 0)]);
            Assert.Equal(0, Stock(game, 101));
            Assert.Equal(5000u, Gold(game));
            // With the stock used up, the panel now quotes the gold price of the next use.
            Assert.Contains("LabelChangeColorGoldNeed: 60", game.Screen);
            // The test does not fix which level a change gives, so it retries on (0,0) for up to
            // 60 rounds until a merge shrinks the board, waiting 0.6 s each time; the expected end
            // is the three level 2 tiles merged into one level 3 at (0,0).
            for (int i = 0; i < 60 && game.Board().Count == 3; i++)
            {
                game.Run(Items + "Button_ChgClr");
                TapCell(game, 0, 0);
                game.Run("wait 0.6");
            }
            Assert.Equal(3, game.Board()[(0, 0)]);
            Assert.Single(game.Board());
        }

        [Fact]
        public void DestroyRemovesTheTileAfterItsEffectAndPaysFromStockBeforeGold()
        {
            GameRun game = Level(new[] { "Item102=1", "Gold=500" }, 0, 0, 1, 1, 0, 4);
            game.Run(Items + "Button_Destroy");
            TapCell(game, 0, 0);
            // Right after the tap both tiles are still counted; the tile goes only after the
            // half-second wait.
            Assert.Equal(2, game.Board().Count);
            game.Run("wait 0.5");
            Assert.False(game.Board().ContainsKey((0, 0)));
            Assert.Equal(0, Stock(game, 102));
            Assert.Equal(500u, Gold(game));
            game.Run(Items + "Button_Destroy");
            TapCell(game, 1, 0);
            game.Run("wait 0.5");
            Assert.Empty(game.Board());
            // The second destroy has no stock left and is paid in gold: 500 down to 420, 80 gold.
            Assert.Equal(420u, Gold(game));
        }

        [Fact]
        public void SwitchSwapsTwoTilesOrMovesOneToAnEmptyCell()
        {
            GameRun game = Level(new[] { "Item103=1", "Gold=0" }, 0, 0, 1, 1, 0, 4);
            game.Run(Items + "Button_Switch");
            TapCell(game, 0, 0);
            TapCell(game, 1, 0);
            game.Run("wait 1");
            // The levels 1 and 4 have traded cells, and the one stock item paid for it, so gold
            // stays at 0.
            Assert.Equal(4, game.Board()[(0, 0)]);
            Assert.Equal(1, game.Board()[(1, 0)]);
            Assert.Equal(0, Stock(game, 103));
            Assert.Equal(0u, Gold(game));
        }

        [Fact]
        public void ASwitchPaidInGoldShowsTheGoldLeftOnTheLevelHud()
        {
            GameRun game = Level(new[] { "Gold=500" }, 0, 0, 1, 1, 0, 4);
            Assert.Contains("Anchor_Top/Label_Gold: 500", game.Screen);
            game.Run(Items + "Button_Switch");
            TapCell(game, 0, 0);
            TapCell(game, 1, 0);
            // No switch item is in stock, so the switch costs gold: the HUD shows 500 falling to
            // 400, checked with no wait.
            Assert.Contains("Anchor_Top/Label_Gold: 400", game.Screen);
        }

        [Fact]
        public void SwitchToAnEmptyCellOrOntoTheSameTileCostsNothing()
        {
            GameRun game = Level(new[] { "Gold=100" }, 0, 0, 1);
            game.Run(Items + "Button_Switch");
            TapCell(game, 0, 0);
            // Picking the same tile as both ends of a switch leaves it where it was.
            TapCell(game, 0, 0);
            game.Run("wait 1");
            Assert.Equal(1, game.Board()[(0, 0)]);
            game.Run(Items + "Button_Switch");
            TapCell(game, 0, 0);
            TapCell(game, -1, 0);
            game.Run("wait 1");
            Assert.Equal(1, game.Board()[(-1, 0)]);
            Assert.Single(game.Board());
            Assert.Equal(100u, Gold(game));
        }

        [Fact]
        public void WithoutTheItemOrEnoughGoldTheToolDoesNotStart()
        {
            // 10 gold is below the 60 that a change of colour costs in the first test, and no item
            // is in stock.
            GameRun game = Level(new[] { "Gold=10" }, 0, 0, 1);
            game.Run(Items + "Button_ChgClr");
            Assert.Contains("Anchor_Bottom/Label_ToolUse: Not enough gold", game.Screen);
            Assert.False(game.Visible("DlgController/FullScreen_ItemUse"));
        }

        [Fact]
        public void MaskCancelsTheToolAndPutsTheLiftedTileBack()
        {
            GameRun game = Level(new[] { "Item103=1" }, 0, 0, 1, 1, 0, 4);
            game.Run(Items + "Button_Switch");
            // (5,0) holds no tile on this board; the tool stays open after that tap.
            TapCell(game, 5, 0);
            Assert.True(game.Visible("DlgController/FullScreen_ItemUse"));
            TapCell(game, 0, 0);
            game.Run("wait 0.2");
            game.Run("tap DlgController/Anchor_BottomLeft/ItemMask/ButtonMask");
            Assert.False(game.Visible("DlgController/FullScreen_ItemUse"));
            object tile = game.Call("UnityEngine.GameObject", "Find", "DlgScene/Texture_qipan/Hexagon_0_0");
            object transform = GameRun.Get(tile, "transform");
            // After cancelling, the lifted tile is back at scale 1 and at its cell; positions are
            // compared as the same "X Y" screen strings.
            Assert.Equal(1f, (float)GameRun.Get(GameRun.Get(transform, "localScale"), "x"));
            Assert.Equal(game.ScreenPoint(game.CellWorld(0, 0)), game.ScreenPoint(GameRun.Get(transform, "position")));
            Assert.Equal(1, Stock(game, 103));
        }
    }
}
