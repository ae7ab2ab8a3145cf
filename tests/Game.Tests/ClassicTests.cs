/*
 * Drives classic rounds through GameRun with scripted commands ("tap", "drag", "wait"), sets the
 * waiting group's tile levels with SetGroup, places it with Drop, then checks the board, the
 * score, the gold, the step counter, the log and what is on screen. Each test enters through
 * StartClassic, which passes saved preferences with the tutorial marked finished and taps the
 * classic entry button. Board turns "x, u, level" triples into a ClassicBoard preference,
 * optionally over a filled hexagon. Flower lists the centre and its six neighbours with level 0,
 * so passing it to Board frees those cells.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A classic round: placing, merging, flipping, the garbage can and the end.
    /// </summary>
    public class ClassicTests
    {
        private const string Classic = "tap DlgLogin/Button_Entry/Button_ClassicEntry";

        /// <summary>
        /// A saved classic board: "x,u,level" cells. With fill, every other cell gets a level of
        /// 10 to 12 coloured so that no two neighbours share one.
        /// </summary>
        public static string Board(bool fill, params int[] cells)
        {
            Dictionary<(int, int), int> board = new Dictionary<(int, int), int>();
            // fill sits in the loop condition, so with fill false neither loop runs and only the
            // given cells end up on the board.
            for (int x = -3; x <= 3 && fill; x++)
            {
                for (int u = -3; u <= 3; u++)
                {
                    // Keeping cells with |x + u| <= 3 while x and u both run from -3 to 3 leaves a
                    // hexagon of 37 cells, the same ring shape Flower and the tests use.
                    if (System.Math.Abs(x + u) <= 3)
                    {
                        // (x - u) mod 3, made non-negative: x = 0, u = 1 gives (-1 % 3 + 3) % 3 =
                        // 2, so level 12; each neighbour offset in Flower changes x - u by 1 or 2,
                        // never by a multiple of 3, so neighbours always differ and the fill never
                        // merges.
                        board[(x, u)] = 10 + ((x - u) % 3 + 3) % 3;
                    }
                }
            }
            for (int i = 0; i < cells.Length; i += 3)
            {
                // A level of 0 removes the cell rather than storing it, which is how Flower and
                // the (0, 0, 0) triple free cells on a filled board.
                if (cells[i + 2] == 0)
                {
                    board.Remove((cells[i], cells[i + 1]));
                }
                else
                {
                    board[(cells[i], cells[i + 1])] = cells[i + 2];
                }
            }
            List<string> entries = new List<string>();
            foreach (KeyValuePair<(int, int), int> cell in board)
            {
                // Cell (1, 0) at level 2 becomes "1,0,2,0,0"; the last two fields are always
                // written as 0.
                entries.Add(cell.Key.Item1 + "," + cell.Key.Item2 + "," + cell.Value + ",0,0");
            }
            return "ClassicBoard=" + string.Join(";", entries);
        }

        /// <summary>
        /// The centre and its six neighbours: every group fits there.
        /// </summary>
        private static readonly int[] Flower = { 0, 0, 0, 1, 0, 0, -1, 0, 0, 0, 1, 0, 0, -1, 0, 1, -1, 0, -1, 1, 0 };

        public static GameRun StartClassic(params string[] prefs)
        {
            // The tutorial flag is appended after the caller's entries, so every test round starts
            // with it set.
            List<string> all = new List<string>(prefs) { "IsTutorialFinished=1" };
            GameRun game = new GameRun(true, all.ToArray());
            game.Run(Classic);
            return game;
        }

        [Fact]
        public void ClassicStartsARoundWithAnEmptyBoardAndAWaitingGroup()
        {
            GameRun game = StartClassic();
            Assert.Contains("DlgController", game.Screen);
            Assert.Contains("DlgScene", game.Screen);
            Assert.Empty(game.Board());
            // Whatever group is dealt, the waiting group holds one to three tiles.
            Assert.InRange(game.Group.Count, 1, 3);
            Assert.Equal("bgm_game", game.Static("norroliaClient.Audio.AudioManager", "singleton.CurrentMusic"));
        }

        [Fact]
        public void DroppedGroupIsPlacedInOrderAndAnotherWaits()
        {
            GameRun game = StartClassic();
            game.SetGroup(2, 5);
            object first = game.Group[0];
            // By the asserts below, Drop puts the group's first tile, here the level-2 one, on the
            // given cell and the others beside it.
            game.Drop(0, 0);
            Dictionary<(int, int), int> board = game.Board();
            Assert.Equal(2, board.Count);
            Assert.Equal(2, board[(0, 0)]);
            Assert.Contains(5, board.Values);
            // The tile object held before the drop is gone from Group, so a new group was dealt.
            Assert.False(game.Group.Contains(first));
            Assert.InRange(game.Group.Count, 1, 3);
            // One placed group moves Step from 0 to 1.
            Assert.Equal(1, game.Static("norroliaClient.UserOptions", "Singleton.Step"));
        }

        [Fact]
        public void GroupDroppedWithItsCentreBetweenCellsTakesOneCellATile()
        {
            // Six fresh rounds: the second tile's offset (CellOffsets) can differ from round to
            // round, and every drag must still fill exactly two cells.
            for (int i = 0; i < 6; i++)
            {
                GameRun game = StartClassic();
                game.SetGroup(2, 5);
                game.Run("drag DlgController/Anchor_Bottom/Group_Mask 360 512");
                Assert.Equal(2, game.Board().Count);
            }
        }

        [Fact]
        public void DropOffTheBoardOrOnTakenCellsPutsTheGroupBack()
        {
            GameRun game = StartClassic(Board(false, 0, 0, 7));
            game.SetGroup(1, 2);
            object first = game.Group[0];
            // (5, 0) lies outside the 37-cell hexagon, and (0, 0) already holds the level-7 tile,
            // so neither drop places anything.
            game.Drop(5, 0);
            game.Drop(0, 0);
            Assert.Single(game.Board());
            Assert.Same(first, game.Group[0]);
            // A refused drop does not count as a step.
            Assert.Equal(0, game.Static("norroliaClient.UserOptions", "Singleton.Step"));
        }

        [Fact]
        public void ThreeConnectedTilesMergeIntoTheNextLevelAndScore()
        {
            // Level-1 tiles at (1, 0) and (2, 0); dropping a third at (0, 0) makes three connected
            // tiles.
            GameRun game = StartClassic(Board(false, 1, 0, 1, 2, 0, 1));
            game.SetGroup(1);
            game.Drop(0, 0);
            Assert.Equal(new Dictionary<(int, int), int> { { (0, 0), 2 } }, game.Board());
            // Score is read as a boxed uint, so the expected value must be 30u for Assert.Equal to
            // compare equal types.
            Assert.Equal(30u, game.Static("Client.GameMain.PlayerRole", "singleton.Score"));
            Assert.Contains("Location_AddScore/Obj_AddScore/Lbl_AddScore: +30", game.Screen);
        }

        [Fact]
        public void TwoTilesOfALevelDoNotMerge()
        {
            GameRun game = StartClassic(Board(false, 1, 0, 1));
            game.SetGroup(1);
            // Only (1, 0) and (0, 0) hold level 1, two tiles, so both stay on the board and
            // nothing scores.
            game.Drop(0, 0);
            Assert.Equal(2, game.Board().Count);
            Assert.Equal(0u, game.Static("Client.GameMain.PlayerRole", "singleton.Score"));
        }

        [Fact]
        public void MergesChainWhileTheNewTileFormsAGroup()
        {
            // Level 1 at (1, 0) and (-1, 0), level 2 at (0, 1) and (0, -1), and level 3 at (3,
            // -3), away from the centre.
            GameRun game = StartClassic(Board(false, 1, 0, 1, -1, 0, 1, 0, 1, 2, 0, -1, 2, 3, -3, 3));
            game.SetGroup(1);
            game.Drop(0, 0);
            // The three 1s become a 2 at (0, 0), which then joins the two 2s and becomes a 3; the
            // far level-3 tile is untouched.
            Assert.Equal(new Dictionary<(int, int), int> { { (0, 0), 3 }, { (3, -3), 3 } }, game.Board());
            // The two merges together give 90.
            Assert.Equal(90u, game.Static("Client.GameMain.PlayerRole", "singleton.Score"));
        }

        [Fact]
        public void TapOnTheGroupReversesTheOrderItTakes()
        {
            GameRun game = StartClassic();
            // A one-tile group does not reverse when tapped.
            game.SetGroup(4);
            game.Run("tap DlgController/Anchor_Bottom/Group_Mask");
            Assert.False((bool)GameRun.Get(game.Singleton("Client.Logic.HexagonSet"), "IsDirectReverse"));
            game.SetGroup(2, 5);
            // The offset is read before the tap so the expected cell can be worked out after
            // reversal.
            object offset = game.CellOffsets[1];
            game.Run("tap DlgController/Anchor_Bottom/Group_Mask");
            Assert.True((bool)GameRun.Get(game.Singleton("Client.Logic.HexagonSet"), "IsDirectReverse"));
            game.Run("wait 0.5");
            game.Drop(0, 0);
            Dictionary<(int, int), int> board = game.Board();
            Assert.Equal(2, board[(0, 0)]);
            // After reversal the level-5 tile lands at the negated offset: an offset of (1, 0)
            // puts it at (-1, 0).
            Assert.Equal(5, board[(-(int)GameRun.Get(offset, "m_nX"), -(int)GameRun.Get(offset, "m_nU"))]);
        }

        [Fact]
        public void GarbageCanTakesItsRisingPriceAndThrowsTheGroupAway()
        {
            GameRun game = StartClassic();
            game.SetGroup(9, 9, 9);
            // The first throw costs 50.
            Assert.Contains("Anchor_BottomRight/Button_ReSpawn/Label_GoldNeed: 50", game.Screen);
            game.Run("tap DlgController/Anchor_BottomRight/Button_ReSpawn");
            game.Run("wait 0.5");
            // 150 after paying 50 means the round started with 200 gold.
            Assert.Equal(150u, game.Static("Client.GameMain.PlayerRole", "singleton.Gold"));
            Assert.DoesNotContain("Label_Level: 9", game.Screen);
            Assert.InRange(game.Group.Count, 1, 3);
            // The price rises to 70, and the second throw takes 150 - 70 = 80.
            Assert.Contains("Anchor_BottomRight/Button_ReSpawn/Label_GoldNeed: 70", game.Screen);
            game.Run("tap DlgController/Anchor_BottomRight/Button_ReSpawn");
            game.Run("wait 0.5");
            Assert.Equal(80u, game.Static("Client.GameMain.PlayerRole", "singleton.Gold"));
        }

        [Fact]
        public void GarbageCanWithoutEnoughGoldSaysSo()
        {
            // 49 gold is one below the first price of 50.
            GameRun game = StartClassic("Gold=49");
            object first = game.Group[0];
            game.Run("tap DlgController/Anchor_BottomRight/Button_ReSpawn");
            Assert.Contains("Anchor_Bottom/Label_ToolUse: Not enough gold", game.Screen);
            game.Run("wait 0.5");
            // The refused throw keeps the same group and takes no gold.
            Assert.Same(first, game.Group[0]);
            Assert.Equal(49u, game.Static("Client.GameMain.PlayerRole", "singleton.Gold"));
        }

        [Fact]
        public void RoundEndsWhenTheNextGroupFitsNowhere()
        {
            // The centre and its ring are free, the rest is full: three tiles of level 1 placed
            // across the centre merge, then tiles that merge with nothing fill the free cells.
            GameRun game = StartClassic(Board(true, Flower));
            game.SetGroup(1, 1, 1);
            object offset = game.CellOffsets[1];
            // Dropping at minus the second tile's offset puts that tile on the centre, with the
            // other two around it, across the centre.
            game.Drop(-(int)GameRun.Get(offset, "m_nX"), -(int)GameRun.Get(offset, "m_nU"));
            // Counts the merging drop; each fill drop below adds one, and the total is checked in
            // the finish event.
            int steps = 1;
            for (int i = 0; i < Flower.Length; i += 3)
            {
                // Fills a Flower cell only while the round is still on screen and that cell is
                // still free after the merge.
                if (game.Screen.Contains("DlgController") && !game.Board().ContainsKey((Flower[i], Flower[i + 1])))
                {
                    // Levels 4, 5, 6 and so on never repeat and never match the fill's 10 to 12,
                    // so these tiles merge with nothing.
                    game.SetGroup(3 + steps++);
                    game.Drop(Flower[i], Flower[i + 1]);
                }
            }
            game.Run("wait 2");
            Assert.Contains("DlgGameOver", game.Screen);
            // The finish event reports the single merge's 30 points and every drop made.
            Assert.Contains("PluginToolWrapper.UmengEvent(FinishGame, {Score=30, Step=" + steps + "})", game.Log);
            // Step goes back to 0 once the round ends.
            Assert.Equal(0, game.Static("norroliaClient.UserOptions", "Singleton.Step"));
            Assert.Contains("Popup/Anchor_Middle/Label_Score: 30", game.Screen);
            Assert.Contains("Popup/Anchor_Middle/Label_GetGold: 1", game.Screen);
            Assert.True(game.Visible("DlgGameOver/Popup/Anchor_Middle/SpriteNewRecored"));
            Assert.Equal(205u, game.Static("Client.GameMain.PlayerRole", "singleton.Gold"));
        }

        [Fact]
        public void RoundEndsWhenTheGarbageCansNewGroupFitsNowhere()
        {
            // One free cell, and a round entered with a group of one tile, which fits there.
            GameRun game;
            do
            {
                // Rounds are restarted until the dealt group has one tile, since only that fits
                // the single free cell and lets the round begin.
                game = StartClassic("Gold=100000", Board(true, 0, 0, 0));
            }
            while (game.Group.Count != 1);
            // With ample gold the garbage can is used until a new group of more than one tile fits
            // nowhere; the 20-try bound stops the loop if that never happens.
            for (int i = 0; i < 20 && game.Screen.Contains("DlgController"); i++)
            {
                game.Run("tap DlgController/Anchor_BottomRight/Button_ReSpawn");
                game.Run("wait 0.5");
            }
            Assert.Contains("DlgGameOver", game.Screen);
            // Less gold than at the start proves at least one throw was paid for.
            Assert.True((uint)game.Static("Client.GameMain.PlayerRole", "singleton.Gold") < 100000u);
        }

        [Fact]
        public void SavedRoundWhoseGroupFitsNowhereEndsOnEntry()
        {
            // With no free cell at all, no group fits, so the round ends as it is entered.
            GameRun game = StartClassic(Board(true));
            Assert.Contains("DlgGameOver", game.Screen);
        }

        [Fact]
        public void RoundGoesOnWhileTheNextGroupFitsSomewhere()
        {
            // One free cell beside the free centre and ring, where every group still fits.
            GameRun game = StartClassic(Board(true, new List<int>(Flower) { 2, 0, 0 }.ToArray()));
            game.SetGroup(1);
            // Fills (2, 0), which leaves the centre and its ring free, so the next group still has
            // room.
            game.Drop(2, 0);
            game.Run("wait 1");
            Assert.Equal(1, game.Board()[(2, 0)]);
            Assert.Contains("DlgController", game.Screen);
        }
    }
}
