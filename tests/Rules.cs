/*
 * Exercises the scoring and matching rules of GameManager and TileScript on tiles built in code,
 * with no scene loaded. Runs return the sum of their face values, with jokers taking the number of
 * the gap they fill, and 0 when the group is not valid; sets sum one number over distinct colours,
 * and pairs give a yes or no.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The rules that the jobs rest on, through GameManager and TileScript, with no scene.</summary>
public class Rules
{
    /// <summary>
    /// xUnit builds a new Rules instance for each test, so every test gets its own GameManager.
    /// </summary>
    readonly GameManager manager = Inactive("GameManager").AddComponent<GameManager>();

    /// <summary>Inactive, so that a later test's frames don't start its scripts.</summary>
    static GameObject Inactive(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    static GameObject Tile(int number, int color, bool joker = false)
    {
        var tile = Inactive("Tile").AddComponent<TileScript>();
        tile.number = number;
        tile.color = color;
        tile.isJoker = joker;
        return tile.gameObject;
    }

    /// <summary>
    /// The joker carries number 7 and colour 3; the run tests show it counts as the gap's number
    /// instead.
    /// </summary>
    static GameObject Joker() { return Tile(7, 3, true); }

    [Fact]
    public void RunsScoreTheirFaceValuesAndJokersFillTheGap()
    {
        // 5 + 6 + 7 = 18.
        Assert.Equal(18, manager.isSequence(new List<GameObject> { Tile(5, 1), Tile(6, 1), Tile(7, 1) }, true));
        GameObject joker = Joker();
        // The joker stands for 6, so the sum stays 18, and isSequence writes that 6 into the
        // joker's number.
        Assert.Equal(18, manager.isSequence(new List<GameObject> { Tile(5, 1), joker, Tile(7, 1) }, true));
        Assert.Equal(6, joker.GetComponent<TileScript>().number);
        // Jokers at both ends extend the run down to 3 and up to 6: 3 + 4 + 5 + 6 = 18.
        Assert.Equal(3 + 4 + 5 + 6, manager.isSequence(new List<GameObject> { Joker(), Tile(4, 2), Tile(5, 2), Joker() }, true));
    }

    [Fact]
    public void ReversedRunsCountOnlyWhenAskedFor()
    {
        var reversed = new List<GameObject> { Tile(9, 4), Tile(8, 4), Tile(7, 4) };
        // The second argument allows a run read downwards: 9 + 8 + 7 = 24; with false it scores 0.
        Assert.Equal(24, manager.isSequence(reversed, true));
        Assert.Equal(0, manager.isSequence(reversed, false));
    }

    [Fact]
    public void RunsRefuseMixedColoursGapsShortGroupsAndGoingPast13()
    {
        Assert.Equal(0, manager.isSequence(new List<GameObject> { Tile(5, 1), Tile(6, 2), Tile(7, 1) }, true));
        Assert.Equal(0, manager.isSequence(new List<GameObject> { Tile(5, 1), Tile(7, 1), Tile(8, 1) }, true));
        Assert.Equal(0, manager.isSequence(new List<GameObject> { Tile(5, 1), Tile(6, 1) }, true));
        // A run does not wrap from 13 back to 1, and a joker after 13 would have to be 14, so both
        // score 0.
        Assert.Equal(0, manager.isSequence(new List<GameObject> { Tile(12, 3), Tile(13, 3), Tile(1, 3) }, true));
        Assert.Equal(0, manager.isSequence(new List<GameObject> { Tile(12, 3), Tile(13, 3), Joker() }, true));
        Assert.Equal(0, manager.isSequence(new List<GameObject> { Joker(), Joker(), Joker() }, true));
    }

    [Fact]
    public void SetsNeedOneNumberInDistinctColoursThreeOrFourTiles()
    {
        // Three nines in colours 1 to 3 score 27; with a joker standing in for the fourth colour,
        // 4 × 9 = 36.
        Assert.Equal(27, manager.isPairOf3OrMore(new List<GameObject> { Tile(9, 1), Tile(9, 2), Tile(9, 3) }));
        Assert.Equal(36, manager.isPairOf3OrMore(new List<GameObject> { Tile(9, 1), Tile(9, 2), Joker(), Tile(9, 4) }));
        // A repeated colour, a different number, two tiles or five tiles each score 0.
        Assert.Equal(0, manager.isPairOf3OrMore(new List<GameObject> { Tile(9, 1), Tile(9, 1), Tile(9, 3) }));
        Assert.Equal(0, manager.isPairOf3OrMore(new List<GameObject> { Tile(9, 1), Tile(8, 2), Tile(9, 3) }));
        Assert.Equal(0, manager.isPairOf3OrMore(new List<GameObject> { Tile(9, 1), Tile(9, 2) }));
        Assert.Equal(0, manager.isPairOf3OrMore(new List<GameObject> { Tile(9, 1), Tile(9, 2), Tile(9, 3), Tile(9, 4), Joker() }));
        // Three jokers only need to score zero or less.
        Assert.True(manager.isPairOf3OrMore(new List<GameObject> { Joker(), Joker(), Joker() }) <= 0);
    }

    [Fact]
    public void PairsAreTwinsOrAJokerWithAnyTile()
    {
        Assert.True(manager.isPairOf2(new List<GameObject> { Tile(4, 2), Tile(4, 2) }));
        Assert.True(manager.isPairOf2(new List<GameObject> { Tile(4, 2), Joker() }));
        Assert.False(manager.isPairOf2(new List<GameObject> { Tile(4, 2), Tile(4, 3) }));
        // The same number in two colours is not a pair, and neither are three tiles.
        Assert.False(manager.isPairOf2(new List<GameObject> { Tile(4, 2), Tile(4, 2), Tile(4, 2) }));
    }

    [Fact]
    public void AJokerNumberedPast13IsWorthOne()
    {
        var joker = Joker().GetComponent<TileScript>();
        // A joker numbered 14, past the top of a run, is valued at 1; at 13 it keeps its face
        // value.
        joker.number = 14;
        Assert.Equal(1, joker.getValue());
        joker.number = 13;
        Assert.Equal(13, joker.getValue());
    }
}
