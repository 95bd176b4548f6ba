/*
 * Plays whole games through Play: each test stores a board, opens it from the lobby with a seed,
 * drags the playable card onto a column's TouMing target and reads column values, the new-card row
 * and texts back from the scene. Where a test needs a dealt value, Play.RowOf first runs and
 * discards a game with the same mode and seed. RowOf ends with Fresh and Board reseeds Random, so
 * the next Board deals that same row.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static ScreenTests;

/// <summary>The board: drops, merges and their chains, full columns, 2048, game over, home.</summary>
public class BoardTests
{
    const string Line0 = "Canvas/UI_Game/SetCards/Line0/TouMing";

    [Fact]
    public void DroppedCardLiesOnAnEmptyColumnAndTheRowDealsAgain()
    {
        Play.Fresh();
        Play.Board(GameMode.FiveLine, 1);
        Assert.InRange(CardManager.instance.PlayerTime, 0.4f, 0.6f);
        int[] row = Play.Row();
        Play.DropOn(Line0);
        Assert.Equal(new[] { row[2] }, Play.Column(0));
        // Row skips child 0 and Playable is the last child, so with three cards the dropped one is
        // row[2]; the other two move one place right behind a new card, e.g. [a, b, c] becomes [n,
        // a, b].
        Assert.Equal(row.Take(2), Play.Row().Skip(1));
        Assert.Equal("0", Play.Text("Canvas/UI_Game/Sorce"));
    }

    [Fact]
    public void EqualCardsMergeIntoTheirDoubleAndScore()
    {
        int v = Play.RowOf(GameMode.FiveLine, 1).Last();
        Play.Board(GameMode.FiveLine, 1, new[] { 1024, v });
        Play.DropOn(Line0);
        // Columns read bottom first: 1024 stays and the two v cards become one 2v; from an empty
        // save the best equals the score.
        Assert.Equal(new[] { 1024, 2 * v }, Play.Column(0));
        Assert.Equal((2 * v).ToString(), Play.Text("Canvas/UI_Game/Sorce"));
        Assert.Equal((2 * v).ToString(), Play.Text("Canvas/UI_Game/Best"));
    }

    [Fact]
    public void AChainOfMergesRunsOnAndShowsItsCount()
    {
        int v = Play.RowOf(GameMode.FiveLine, 1).Last();
        Play.Board(GameMode.FiveLine, 1, new[] { 4 * v, 2 * v, v });
        Host.Drag(Play.Playable().gameObject, Play.Find(Line0));
        Host.Wait(0.5f);
        Assert.Equal("x2", Play.Text("Canvas/UI_Game/SetCards/Line0/newMup"));
        Host.Wait(2);
        Assert.Equal(new[] { 8 * v }, Play.Column(0));
        // Dropping v merges v+v, then 2v+2v, then 4v+4v, and each result counts times its place in
        // the chain, so with v = 2 the score is 4 + 16 + 48 = 68.
        Assert.Equal((2 * v + 4 * v * 2 + 8 * v * 3).ToString(), Play.Text("Canvas/UI_Game/Sorce"));
        Assert.False(Play.Open("Canvas/UI_Game/SetCards/Line0/newMup"));
    }

    [Fact]
    public void AFullColumnRefusesADifferentCard()
    {
        Play.Fresh();
        Play.Board(GameMode.FiveLine, 1, Full(1024));
        CardUI card = Play.Playable();
        Play.DropOn(Line0);
        Assert.Equal(Full(1024), Play.Column(0));
        Assert.Equal(card, Play.Playable());
        // Called by hand with only one full column, the check must not end the game.
        Play.Find("Canvas/UI_Game/SetCards").GetComponent<TopLineManager>().Is_GameOver();
        Assert.False(Play.Open("Canvas/UI_End"));
    }

    [Fact]
    public void A2048ClearsItsColumnAndTheScoreLevelsUp()
    {
        int v = Play.RowOf(GameMode.FiveLine, 2).Last();
        // Halving from 1024 down to v gives, bottom first, a column such as 1024, 512, ..., 8 for
        // v = 8, so dropping v chains every merge up to 2048.
        int[] column = Enumerable.Range(0, 11).Select(i => 1024 >> i).Where(n => n >= v).ToArray();
        Play.Board(GameMode.FiveLine, 2, column);
        Play.DropOn(Line0);
        Host.Wait(3);
        Assert.Empty(Play.Column(0));
        Assert.EndsWith(" K", Play.Text("Canvas/UI_Game/Sorce"));
        Assert.True(GameSave.Instance().GetLevel > 1);
        Assert.Equal(GameSave.Instance().GetLevel.ToString(), Play.Text("Canvas/UI_Game/Level"));
        Assert.True(GameSave.Instance().TodayDisplayRateCount > 0);
    }

    [Fact]
    public void TheGameEndsIntoTheResultsWhenNoMoveIsLeft()
    {
        int[] row = Play.RowOf(GameMode.FiveLine, 1);
        // After the drop row[1] becomes the playable card; it must differ from row[2] so it cannot
        // merge with the card just placed.
        Assert.NotEqual(row[1], row[2]);
        GameSave.Instance().GetHowMangDropCount_5 = 0;
        GameSave.Instance().GetNowSorce_five = 300;
        Play.Board(GameMode.FiveLine, 1, Full(128), Full(256), Full(512), Full(1024), Full(128).Take(7).ToArray());
        Play.DropOn("Canvas/UI_Game/SetCards/Line4/TouMing");
        Assert.True(Play.Open("Canvas/UI_End"));
        Assert.Equal("300", Play.Text("Canvas/UI_End/Score"));
        Assert.All(GameSave.Instance().GetSave(GameMode.FiveLine), Assert.Empty);
        Assert.Equal(0, GameSave.Instance().GetNowSorce_five);
    }

    [Fact]
    public void TheHomeButtonSavesTheBoardAndGoesToTheLobby()
    {
        Play.Fresh();
        Play.Board(GameMode.FourLine, 1);
        Play.DropOn(Line0);
        int[] column = Play.Column(0);
        Play.Click("Canvas/UI_Game/Home");
        Assert.True(Play.Open("Canvas/UI_Start"));
        Assert.False(Play.Open("Canvas/UI_Game"));
        Assert.Equal(column.ToList(), GameSave.Instance().GetSave(GameMode.FourLine)[0]);
    }
}
