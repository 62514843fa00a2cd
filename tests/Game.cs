/*
 * Plays the Game scene through the Play host the way a player would. A test deals a hand, lays out
 * seat 0's rack from a string of faces, then sends clicks, drags and waits as text commands. It
 * checks the returned screen text, the GameManager's fields and the PlayerPrefs values. Seat 0 is
 * the player and seats 1 to 3 are computers. The helpers read the manager through Play.Manager
 * each time, so they follow the new manager that a replayed or continued hand creates. Seeding the
 * random generator lets the tests name exact slots, board lines and outcomes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The Game scene's jobs, played through the host as a player would.</summary>
public class Game
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with error output discarded;
    /// G11 swaps in a StringWriter to read the analytics line.
    /// </summary>
    public Game() { Console.SetError(TextWriter.Null); }

    /// <summary>Runs 10R-13R, sets of 10 and 9 (103 points); 1B at slot 15 to discard, 9R at 17 fits.</summary>
    const string Runs = "10R 11R 12R 13R . 10B 10Y 10K . 9B 9Y 9K . . . 1B 5K 9R 3R 12B 2Y 7K 4B 11Y 6R 8K 13B";
    /// <summary>21 tiles in groups and 13B at slot 27 to discard.</summary>
    const string Whole = "1R 2R 3R 4R . . 6B 7B 8B 9B 10B . 11Y 12Y 13Y 1K 2K 3K . 5Y 5B 5K . 7R 7Y 7K . 13B";

    static GameManager Gm { get { return Play.Manager; } }

    static Player Seat(int i) { return Gm.player[i].GetComponent<Player>(); }

    /// <summary>
    /// Reads seat 0's hand holder at the slot and gives null when it holds no tile.
    /// </summary>
    static TileScript InSlot(int slot)
    {
        GameObject tile = Gm.handTileHolder[0][slot].GetComponent<TileHolder>().tile;
        return tile == null ? null : tile.GetComponent<TileScript>();
    }

    /// <summary>
    /// Slots 0-14 are the top row (printed as rack 0) and 15-29 the bottom row (rack 1); empty
    /// slots are dropped, so gaps don't count.
    /// </summary>
    static List<TileScript> RackOrder()
    {
        return Enumerable.Range(0, 30).Select(InSlot).Where(t => t != null).ToList();
    }

    /// <summary>
    /// Pile i holds seat i's discards, with the top tile last; seat 3's pile is the one seat 0 may
    /// take from.
    /// </summary>
    static GameObject Top(int pile) { return Gm.discard[pile].Last(); }

    static int[] Hands() { return Enumerable.Range(0, 4).Select(Gm.getHandCount).ToArray(); }

    /// <summary>The board line whose shown row holds the faces, or -1.</summary>
    static int Line(string screen, string faces)
    {
        foreach (string row in screen.Split('\n'))
            if (row.StartsWith("board ") && row.Contains(faces))
                return int.Parse(row.Substring(6, row.IndexOf(':') - 6));
        return -1;
    }

    /// <summary>
    /// The seed is set before the menu clicks so the deal repeats; the round count is part of the
    /// button's name, as in Rounds3.
    /// </summary>
    static void Series(int seed, int rounds)
    {
        UnityEngine.Random.InitState(seed);
        Play.Start("click GiftOk", "click Play", "click Rounds" + rounds, "click Room1");
    }

    /// <summary>Lays out the rack, discards the slot and waits for the player's next draw.</summary>
    static GameManager ToMyDraw(string rack, int discard, params string[] settings)
    {
        return ToMyDraw(1, rack, discard, settings);
    }

    /// <summary>
    /// The starter holds 22 tiles, so it must discard before the turn can pass to the computers and
    /// come back to seat 0's draw.
    /// </summary>
    static GameManager ToMyDraw(int seed, string rack, int discard, params string[] settings)
    {
        Play.Game(seed, settings);
        Play.Rack(rack);
        Play.Do("drag hand " + discard + " DiscardZone");
        Play.UntilMyDraw();
        return Gm;
    }

    /// <summary>
    /// Discarding slot 15 removes the stray 1B. The drawn tile goes to slot 29 so it stays clear of
    /// the groups in slots 0-11.
    /// </summary>
    static string DrawAndOpenRuns(string rack = Runs, params string[] settings)
    {
        ToMyDraw(rack, 15, settings);
        return Play.Do("drag bank hand 29", "wait 1", "click OpenSeq", "wait 2", "show");
    }

    /// <summary>Finishes the hand with 21 grouped tiles and a drawn one (PlayerPrefs "21").</summary>
    static string FinishBy21()
    {
        Play.Rack(Whole);
        Play.Do("drag hand 27 DiscardZone");
        Play.UntilMyDraw();
        return Play.Do("drag bank hand 29", "wait 1", "drag hand 29 Listen21", "show");
    }

    /// <summary>What calculateFinalScores2 gives a seat that did not finish.</summary>
    static int Owed(int seat)
    {
        if (Gm.getHandCount(seat) == 21)
            return 202;
        int value = Gm.handTileHolder[seat].Select(h => h.GetComponent<TileHolder>().tile).Where(t => t != null)
            .Select(t => t.GetComponent<TileScript>()).Where(t => !t.isJoker).Sum(t => t.number);
        return Seat(seat).openedPair ? 2 * value : value;
    }

    /// <summary>
    /// Bank 20 follows from 105 tiles less 22 + 21 + 21 + 21 dealt. The joker is one number above
    /// the indicator, and tile colours count from 1 where jokerColor counts from 0.
    /// </summary>
    [Fact] // G1
    public void TheDealGivesTheStarter22AndTheNextHandKeepsTheSeriesScores()
    {
        Series(1, 3);
        GameManager gm = Gm;
        string screen = Play.Do("show");
        Assert.Contains("bank: 20\n", screen);
        Assert.Contains("indicator: " + (gm.jokerValue + 1) + "BYRK"[gm.jokerColor] + "\n", screen);
        Assert.Equal(new[] { 22, 21, 21, 21 }, Hands());
        Assert.Equal(22, gm.line.Count(l => l.GetComponent<LineBoard>().size == 13));
        Assert.Equal(33, gm.line.Count(l => l.GetComponent<LineBoard>().size == 2));
        var tiles = PlayerLoop.Objects(false).Where(o => o.tag == "tile").Select(o => o.GetComponent<TileScript>()).ToList();
        Assert.Equal(105, tiles.Count);
        Assert.Equal(2, tiles.Count(t => t.isJoker && t.number == gm.jokerValue + 2 && t.color == gm.jokerColor + 1));
        Assert.Equal(2, tiles.Count(t => t.isFalseJoker));
        Assert.Single(tiles, t => !t.isFalseJoker && t.number == gm.jokerValue + 1 && t.color == gm.jokerColor + 1);

        // Seat 0's -202 carries into the next hand. That hand has a new manager, is hand 2 of the
        // series, and makes seat 1 the starter with 22 tiles.
        FinishBy21();
        int[] scores = Enumerable.Range(0, 4).Select(i => PlayerPrefs.GetInt("Player" + i)).ToArray();
        Assert.Equal(-202, scores[0]);
        Play.Do("click ContinueButton");
        Assert.NotSame(gm, Gm);
        Assert.Equal(2, PlayerPrefs.GetInt("current"));
        Assert.Equal(scores, Enumerable.Range(0, 4).Select(i => Seat(i).points).ToArray());
        Assert.Equal(new[] { 21, 22, 21, 21 }, Hands());
        Assert.Equal(1, Gm.currentPlayerID);
        Assert.Contains("Points0: -202\n", Play.Do("show"));
    }

    [Fact] // G2
    public void DrawingPutsABankTileOnTheRackByDragOrButton()
    {
        GameManager gm = ToMyDraw(Runs, 15);
        int bank = gm.bankTile.Count;
        // A drawn tile leaves the bank, lands in the slot dropped on and moves the turn to PLACE
        // with 22 tiles in hand.
        Assert.Contains("bank: " + (bank - 1) + "\n", Play.Do("drag bank hand 28", "show"));
        Assert.NotNull(InSlot(28));
        Assert.False(InSlot(28).isInBank);
        Assert.Equal(GameManager.PLACE, gm.STATE);
        Assert.Equal(22, gm.getHandCount(0));

        Play.Do("drag hand 28 DiscardZone");
        Play.UntilMyDraw();
        bank = gm.bankTile.Count;
        // The second click must do nothing, so two clicks still take one tile and leave 22 in
        // hand.
        Play.Do("click DrawButton", "click DrawButton");
        Assert.Equal(bank - 1, gm.bankTile.Count);
        Assert.Equal(GameManager.PLACE, gm.STATE);
        Assert.Equal(22, gm.getHandCount(0));
    }

    [Fact] // G3
    public void ThePreviousPlayersDiscardCanBeTakenAndPutBack()
    {
        GameManager gm = ToMyDraw(Runs, 15);
        Player me = Seat(0);
        GameObject top = Top(3);
        // Taking seat 3's top discard turns the Caltavel button into a put-back control, and the
        // taken tile is remembered as lastDiscardTakenCard.
        Assert.Contains("CaltavelButtonText: Put back\n", Play.Do("drag pile 3 hand 29", "show"));
        Assert.Equal(GameManager.PLACE, gm.STATE);
        Assert.Same(top, me.lastDiscardTakenCard);
        Assert.Same(top, InSlot(29).gameObject);

        Play.Do("click CaltavelButton");
        Assert.Equal(GameManager.DRAW, gm.STATE);
        Assert.Same(top, Top(3));
        Assert.Null(me.lastDiscardTakenCard);
        Assert.Null(InSlot(29));

        // Dropping the taken tile on CaltavelDiscard returns it just as the button does.
        Play.Do("drag pile 3 hand 29", "drag hand 29 CaltavelDiscard");
        Assert.Equal(GameManager.DRAW, gm.STATE);
        Assert.Same(top, Top(3));

        // Discarding the taken tile before opening is refused. The tile goes back to pile 3, 101
        // is added to seat 0's points, and the turn stays with seat 0 in DRAW.
        string screen = Play.Do("drag pile 3 hand 29", "drag hand 29 DiscardZone", "show");
        Assert.Contains("ToastText: Did Not Use before open\n", screen);
        Assert.Same(top, Top(3));
        Assert.Equal(101, me.points);
        Assert.Equal(GameManager.DRAW, gm.STATE);
        Assert.Equal(0, gm.currentPlayerID);
    }

    [Fact] // G4
    public void DraggingWithinTheRackMovesOrShiftsTiles()
    {
        Play.Game(1);
        Play.Rack(Runs);
        TileScript one = InSlot(15);
        // Moving a tile into an empty slot leaves its old slot empty.
        Play.Do("drag hand 15 hand 13");
        Assert.Same(one, InSlot(13));
        Assert.Null(InSlot(15));
        // No gap left of slot 1: the row shifts right; gaps at equal distance: it shifts left.
        string screen = Play.Do("drag hand 16 hand 1", "drag hand 17 hand 10", "show");
        // 5K into slot 1 has no gap to its left, so 11R-13R shift right into the gap at 4. 9R into
        // slot 10 has gaps at 8 and 12, both two away, so 9B and 9Y shift left and 9R takes 10.
        Assert.Contains("rack 0: 10R 5K 11R 12R 13R 10B 10Y 10K 9B 9Y 9R 9K . 1B .\n", screen);
        Assert.Contains("rack 1: . . . 3R 12B", screen);
        Assert.Equal(22, Gm.getHandCount(0));
    }

    [Fact] // G5
    public void SortingOrdersTheRack()
    {
        Play.Game(1);
        Play.Rack("7K 5B 12R 3Y 4B 9R 12R 6B 1K 3Y 11Y . 8K 2B 13K 10R 5Y 7K 2Y 6R 11B 1R 9Y");
        Assert.Contains("rack 0: 6B 5B 4B . ", Play.Do("click SortSeq", "wait 1", "show"));

        Play.Do("click SortPair", "wait 1");
        List<TileScript> rack = RackOrder();
        // Sorting by pairs puts the three pairs in this rack (12R, 3Y, 7K) first, so slots 0-5
        // hold them two by two.
        for (int i = 0; i < 6; i += 2)
            Assert.Equal(rack[i].number * 10 + rack[i].color, rack[i + 1].number * 10 + rack[i + 1].color);

        Play.Do("click HandMode", "click ByValue", "wait 1");
        rack = RackOrder();
        Assert.Equal(rack.Select(t => t.number).OrderBy(n => n), rack.Select(t => t.number));

        Play.Do("click HandMode", "click ByColor", "wait 1");
        rack = RackOrder();
        // Numbers stay below 100, so colour times 100 plus number sorts by colour first and then
        // by number.
        Assert.Equal(rack.Select(t => t.color * 100 + t.number).OrderBy(n => n), rack.Select(t => t.color * 100 + t.number));
        Assert.Equal(22, rack.Count);
    }

    [Fact] // G6
    public void RunsAndSetsOf101PointsOpenAndLessDoNot()
    {
        string screen = DrawAndOpenRuns();
        Assert.True(Seat(0).opened);
        Assert.False(Seat(0).openedPair);
        foreach (string group in new[] { "10R 11R 12R 13R", "10B 10Y 10K", "9B 9Y 9K" })
            Assert.True(Line(screen, group) >= 0, group);
        Assert.Contains("rack 0: . . . . . . . . . . . . . . .\n", screen);
        Assert.Contains("OpenSeqText: Add sequence\n", screen);

        // Runs of 10R-13R give 46, and each 9 set gives 27, so 46 + 27 + 27 = 100, one short of
        // the 101 needed. The groups stay on the rack.
        screen = DrawAndOpenRuns("10R 11R 12R 13R . 9B 9Y 9K . 9B 9Y 9K . . . 1B 5K 9R 3R 12B 2Y 7K 4B 11Y 6R 8K 13B");
        Assert.Contains("ToastText: Not enough points!\n", screen);
        Assert.False(Seat(0).opened);
        Assert.Equal(-1, Line(screen, "10R 11R 12R 13R"));
        Assert.Contains("rack 0: 10R 11R 12R 13R . 9B 9Y 9K . 9B 9Y 9K", screen);
    }

    [Fact] // G7
    public void FivePairsOpenAndFoldingRaisesThePairTarget()
    {
        // Seed 3: no computer player opens with pairs (raising the target) before the player's turn.
        ToMyDraw(3, "1R 1R . 2B 2B . 3Y 3Y . 4K 4K . 5R 5R . 6B 7Y 8K 9R 10B 11Y 12K 13R 1B 2Y 3K 4R", 15, "click Folding");
        Func<int> pairLines = () => Gm.line.Count(l => l.GetComponent<LineBoard>().size == 2 && !l.GetComponent<LineBoard>().isEmpty());
        int before = pairLines();
        Assert.Contains("RequiredPairs: 5\n", Play.Do("show"));
        // Seat 0 opens ten tiles, so 22 - 1 discarded + 1 drawn - 10 leaves 12. With Folding on,
        // the pair target rises from 5 to 6.
        string screen = Play.Do("drag bank hand 29", "wait 1", "click OpenPairs", "wait 2", "show");
        Assert.True(Seat(0).opened);
        Assert.True(Seat(0).openedPair);
        Assert.Equal(before + 5, pairLines());
        // The pair went onto a board line past the first 22, which G1 counts as the 13-slot lines.
        Assert.True(Line(screen, ": 3Y 3Y") >= 22);
        Assert.Contains("RequiredPairs: 6\n", screen);
        Assert.Equal(12, Gm.getHandCount(0));
        // A full pair line takes no tile and keeps its own.
        int pair = Line(screen, ": 3Y 3Y");
        Assert.Contains("board " + pair + ": 3Y 3Y\n", Play.Do("drag hand 16 board " + pair + " 0", "show"));
        Assert.Equal(12, Gm.getHandCount(0));
    }

    [Fact] // G8
    public void TilesAreAddedToTheBoardByDragJokerSwapAndAdd()
    {
        // The top run becomes 10R 11R 12R J*, and slot 26 now holds the 13R that can take the
        // joker's place.
        string screen = DrawAndOpenRuns(Runs.Replace("13R", "J*").Replace("13B", "13R"));
        int line = Line(screen, "10R 11R 12R J*");
        Assert.True(line >= 0);
        // A tile that can't take the joker's place leaves it as it was.
        TileScript joker = Gm.line[line].GetComponent<LineBoard>().tileHolder[12].GetComponent<TileHolder>().tile.GetComponent<TileScript>();
        int color = joker.color;
        // 5K can't extend the run, so it stays in slot 16 and the joker keeps its colour.
        Play.Do("drag hand 16 board " + line + " 8");
        Assert.Equal(5, InSlot(16).number);
        Assert.Equal(color, joker.color);
        screen = Play.Do("drag hand 17 board " + line + " 8", "show");
        Assert.Contains("board " + line + ": . . . . . . . . 9R 10R 11R 12R J*\n", screen);

        TileScript thirteen = InSlot(26);
        // The swap puts 13R on the board's last slot. The tile object still in slot 26 now counts
        // as a joker.
        screen = Play.Do("drag hand 26 board " + line + " 12", "wait 1", "show");
        Assert.Contains("board " + line + ": . . . . . . . . 9R 10R 11R 12R 13R\n", screen);
        Assert.Same(thirteen, InSlot(26));
        Assert.True(thirteen.isJoker);

        int held = Gm.getHandCount(0);
        Play.Do("click TurkishIsle", "wait 1");
        // The first TurkishIsle click lays rack tiles on the board and leaves no joker on the
        // rack; a second click finds nothing to add.
        Assert.DoesNotContain(RackOrder(), t => t.isJoker);
        Assert.True(Gm.getHandCount(0) < held);
        held = Gm.getHandCount(0);
        Play.Do("click TurkishIsle", "wait 1");
        Assert.Equal(held, Gm.getHandCount(0));
    }

    [Fact] // G9
    public void DiscardingPassesTheTurnAndJokersOrUsableTilesCost101()
    {
        Play.Game(1);
        Play.Rack(Runs.Replace("1B", "J*"));
        // An unopened player may discard a joker, but it costs 101 and the turn passes to seat 1.
        string screen = Play.Do("drag hand 15 DiscardZone", "show");
        Assert.Equal(1, Gm.currentPlayerID);
        Assert.Contains("pile 0: J*\n", screen);
        Assert.Contains("ToastText: Discard Joker Penalty!\n", screen);
        Assert.Equal(101, Seat(0).points);

        Play.UntilMyDraw();
        Play.Do("drag bank hand 29", "wait 1", "click OpenSeq", "wait 2");
        Assert.True(Seat(0).opened);
        // After opening, 9R fits before 10R on the board, so discarding it costs another 101, for
        // 202 in all.
        screen = Play.Do("drag hand 17 DiscardZone", "show");
        Assert.Contains("ToastText: Discard Usable Tile 101 Penalty!\n", screen);
        Assert.Contains("pile 0: 9R\n", screen);
        Assert.Equal(202, Seat(0).points);
        Assert.Equal(1, Gm.currentPlayerID);
    }

    [Fact] // G10
    public void TheComputerPlayersEachDrawAndDiscardInTurn()
    {
        GameManager gm = ToMyDraw(Runs, 15);
        Assert.Equal(0, gm.currentPlayerID);
        for (int seat = 1; seat < 4; seat++)
        {
            Assert.NotEmpty(gm.discard[seat]);
            Assert.Equal(1, Seat(seat).turnsSinceStart);
            // A computer that opened keeps 21 tiles counted over its hand and its tiles no longer
            // in hand.
            Assert.Equal(21, gm.getHandCount(seat) + gm.player[seat].GetComponent<Player>().tile.Count(t => !t.GetComponent<TileScript>().isHand));
        }
        Assert.Contains("GamePanel: Player's 1 turn! Draw a tile from bank or from discard!\n", Play.Do("show"));
    }

    [Fact] // G11
    public void FinishingWinsTheHandAndTheSeries()
    {
        var log = new StringWriter();
        Console.SetError(log);
        ToMyDraw(Whole, 27);
        int gold = PlayerPrefs.GetInt("gold"), exp = PlayerPrefs.GetInt("exp"), bet = PlayerPrefs.GetInt("bet");
        Play.Do("drag bank hand 29", "wait 1", "click OpenSeq", "wait 2");
        Assert.Equal(1, Gm.getHandCount(0));
        // Taken before finishing, while the hands still stand. Each computer's points must grow by
        // exactly what it owes.
        int[] owed = Enumerable.Range(0, 4).Select(i => Seat(i).points + Owed(i)).ToArray();
        string shown = Play.Do("drag hand 29 FinalDiscard", "wait 1", "show");
        Assert.Contains("TopName0: You\nTopScore0: -101\n", shown);
        Assert.Contains("ContinueButtonText: Game over\n", shown);
        Assert.Contains("[ad] interstitial shown\n", shown);
        Assert.Equal(-101, PlayerPrefs.GetInt("Player0"));
        for (int i = 1; i < 4; i++)
            Assert.Equal(owed[i], Seat(i).points);
        // Winning pays twice the bet in gold and adds one plus twice the bet in experience.
        Assert.Equal(gold + 2 * bet, PlayerPrefs.GetInt("gold"));
        Assert.Equal(exp + 1 + 2 * bet, PlayerPrefs.GetInt("exp"));
        // The achievement store keeps one line per id with a tab and its progress.
        string kept = File.ReadAllText(PlayGamesPlatform.storePath);
        Assert.Contains(GPGSIds.achievement_finish_your_all_tiles + "\t100", kept);
        Assert.Contains(GPGSIds.achievement_win_10_game_in_room_1 + "\t10", kept);
        Assert.Contains("[analytics] Won a game", log.ToString());

        ToMyDraw(2, Whole, 27);
        Play.Do("drag bank hand 29", "wait 1", "click OpenSeq", "wait 2");
        // Set after opening but before finishing, so the interstitial check happens at the finish.
        PlayerPrefs.SetInt("remove", 1); // bought in the shop (Menu tests): no interstitial
        shown = Play.Do("click FinalButton", "wait 1", "show");
        Assert.Contains("TopScore0: -101\n", shown);
        Assert.DoesNotContain("[ad] interstitial", shown);
    }

    [Fact] // G12
    public void TwentyOneGroupedTilesFinishFor202()
    {
        Play.Game(1);
        FinishBy21();
        Assert.Equal(1, PlayerPrefs.GetInt("21"));
        Assert.Equal(-202, Seat(0).points);
        Assert.Equal(-202, PlayerPrefs.GetInt("Player0"));
        Assert.False(Seat(0).opened);
    }

    [Fact] // G13
    public void TheQuitAndScoreTableButtonsLeaveOrReplayTheGame()
    {
        Play.Game(1);
        GameManager gm = Gm;
        Assert.Contains("QuitQuestion: Do you really want to quit?\n", Play.Do("click QuitButton", "show"));
        Assert.DoesNotContain("QuitQuestion", Play.Do("click QuitNo", "show"));
        // The scores panel has no Continue button during a hand, so Play reports that nothing was
        // clicked.
        Assert.Contains("nothing to click: ContinueButton", Play.Do("click ScoresButton", "click ContinueButton"));
        // Play again reloads the Game scene with a new manager and a fresh deal, with seat 0 as
        // starter again.
        Play.Do("click PlayAgainButton");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.NotSame(gm, Gm);
        Assert.Equal(new[] { 22, 21, 21, 21 }, Hands());
        Play.Do("click QuitButton", "click QuitYes");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);

        Play.Game(1);
        // A new game from the scores panel returns to the menu's bet screen and resets newGame to
        // 0.
        Play.Do("click ScoresButton", "click NewGameButton");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("SetBetScreen"));
        Assert.Equal(0, PlayerPrefs.GetInt("newGame"));
    }

    [Fact] // G14
    public void ZoomScalesTheBoardAndTheMagnifierFollowsADraggedTile()
    {
        Play.Game(1);
        GameObject grid = GameObject.Find("Grid");
        Play.Do("click ZoomButton");
        // The first click zooms to 1.6 by 1.35 and the next to 1.2 by 1.1.
        Assert.Equal((1.6f, 1.35f), (grid.transform.localScale.x, grid.transform.localScale.y));
        Play.Do("click ZoomButton");
        Assert.Equal((1.2f, 1.1f), (grid.transform.localScale.x, grid.transform.localScale.y));

        GameObject magnifier = Gm.mainCam.GetComponent<Zoom>().img.gameObject;
        Assert.False(magnifier.activeSelf);
        Vector3 from = InSlot(0).transform.position, over = grid.transform.position;
        // The pointer is driven by hand with a frame after each step, so the zoom script's Update
        // sees the drag. World points serve as screen points here.
        EventSystem.BeginDrag(from);
        PlayerLoop.Frame();
        EventSystem.MoveDrag(over);
        PlayerLoop.Frame();
        Assert.True(magnifier.activeSelf);
        EventSystem.EndDrag(over);
        PlayerLoop.Frame();
        Assert.False(magnifier.activeSelf);
    }

    [Fact] // G15
    public void EasyHighlightsTilesThatFitTheBoardAndHardDoesNot()
    {
        // After opening, 9R (slot 17) fits before the 10R run, and Easy marks it with "+"; Hard
        // gives the same rack unmarked.
        Assert.Contains("rack 1: . 5K 9R+ 3R ", DrawAndOpenRuns());
        Assert.Contains("rack 1: . 5K 9R 3R ", DrawAndOpenRuns(Runs, "click Hard"));
        Assert.True(Seat(0).opened);
    }

    [Fact] // G16
    public void TurkishTranslatesTheGameLabelsAndToasts()
    {
        Play.Game(1, "click Turkish");
        // Opening in the first round is refused; this is the Turkish form of the toast G17 checks
        // in English.
        string screen = Play.Do("click OpenMode", "click Runs", "show");
        Assert.Contains("SortSeqText: Seri diz\n", screen);
        Assert.Contains("SortPairText: Çift diz\n", screen);
        Assert.Contains("Name1: Ece\n", screen);
        Assert.Contains("ToastText: İlk elde taşlarınızı açamazsınız\n", screen);
    }

    [Fact] // G17
    public void AToastFadesAndGoesAfterThreeSeconds()
    {
        Play.Game(1);
        // The canvas is halved to show that the toast's panel keeps scale 1 regardless.
        GameObject.Find("Canvas").transform.localScale = new Vector3(0.5f, 0.5f, 1);
        Assert.Contains("ToastText: First round you can not open!\n", Play.Do("click OpenMode", "click Runs", "show"));
        Assert.Equal(1f, GameObject.Find("ToastText").transform.parent.localScale.x);
        // At 2.5 seconds the text is partly faded, and by 3.1 seconds it is gone.
        Play.Do("wait 2.5");
        Assert.InRange(GameObject.Find("ToastText").GetComponent<Text>().color.a, 0.01f, 0.99f);
        Assert.DoesNotContain("ToastText", Play.Do("wait 0.6", "show"));
    }

    [Fact] // G18
    public void HidingTheBankShowsTheFinishButton()
    {
        GameManager gm = Play.Game(1);
        Play.Do("click HideBankButton");
        // Hiding the bank deactivates every bank tile and shows the finish button, and showing the
        // bank again hides that button.
        Assert.All(gm.bankTile, t => Assert.False(t.activeSelf));
        Assert.True(gm.finalButton.gameObject.activeSelf);
        string screen = Play.Do("click ShowBankButton", "show");
        Assert.All(gm.bankTile, t => Assert.True(t.activeSelf));
        Assert.DoesNotContain("FinalButtonText", screen);
    }
}
