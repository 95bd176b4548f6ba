/*
 * Checks the bin's drop count in each mode, undo, and the three prop cards. PropBoard retries
 * seeds upward from `from`, each on a fresh state set to level 2 with DJApperaPro 1 and three {2,
 * 64} columns, until the playable card's tools matches. Tests can reuse the returned seed to reach
 * the same deal. As the tests use them, tools 0 is the wildcard, 1 the bomb and 2 the undo card.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The bin, undo and the prop cards.</summary>
public class PropTests
{
    const string Line0 = "Canvas/UI_Game/SetCards/Line0/TouMing";
    const string Bin = "Canvas/UI_Game/TranshCan";

    [Fact]
    public void TheBinDiscardsAndCountsDownInFourColumns()
    {
        Play.Fresh();
        Play.Board(GameMode.FourLine, 1);
        int[] row = Play.Row();
        Play.DropOn(Bin);
        Assert.Equal(row.Take(2), Play.Row().Skip(1));
        // In four columns the bin starts with more drops: one drop leaves the text at 2, the next
        // at 1, and nothing lands in any column.
        Assert.Equal("2", Play.Text(Bin + "/Text"));
        Play.DropOn(Bin);
        Assert.Equal("1", Play.Text(Bin + "/Text"));
        Assert.Equal(1, GameSave.Instance().GetHowMangDropCount_4);
        Assert.All(Enumerable.Range(0, 4), i => Assert.Empty(Play.Column(i)));
        // Dragging a column target rather than a card to the bin must not spend a drop.
        Host.Drag(Play.Find(Line0), Play.Find(Bin));
        Assert.Equal("1", Play.Text(Bin + "/Text"));
    }

    [Fact]
    public void TheFiveColumnBinClosesAfterItsOneDrop()
    {
        Play.Fresh();
        Play.Board(GameMode.FiveLine, 1);
        Play.DropOn(Bin);
        Assert.Equal("0", Play.Text(Bin + "/Text"));
        CardUI card = Play.Playable();
        Play.DropOn(Bin);
        // With no drops left the card stays playable and the bin's Kuang frame is shown.
        Assert.Equal(card, Play.Playable());
        Assert.Equal("0", Play.Text(Bin + "/Text"));
        Assert.True(Play.Open("Canvas/UI_Game/TranshCan/Kuang"));
    }

    [Fact]
    public void UndoPutsTheColumnAndTheRowBackOnce()
    {
        int v = Play.RowOf(GameMode.FiveLine, 1).Last();
        Play.Board(GameMode.FiveLine, 1, new[] { 1024, v });
        int[] row = Play.Row();
        Assert.False(Play.Open("Canvas/UI_Game/CheXiao"));
        Play.DropOn(Line0);
        Assert.Equal(new[] { 1024, 2 * v }, Play.Column(0));
        Play.Click("Canvas/UI_Game/CheXiao");
        Assert.Equal(new[] { 1024, v }, Play.Column(0));
        Assert.Equal(row, Play.Row());
        Assert.Equal(0, GameSave.Instance().GetCXnum_5);
        // Undo is spent: its button hides and CanotCX shows, and a further drop does not bring it
        // back.
        Assert.False(Play.Open("Canvas/UI_Game/CheXiao"));
        Assert.True(Play.Open("Canvas/UI_Game/CanotCX"));
        Play.DropOn(Line0);
        Assert.False(Play.Open("Canvas/UI_Game/CheXiao"));
        Transform cards = Play.Find("Canvas/UI_Game/NewCards").transform;
        Transform second = cards.GetChild(cards.childCount - 2);
        NewCardLineManager.instance.DestoryDaoShuDiErCardJB();
        Host.Frame();
        // The removed card is gone after one frame, and the row is dealt back up to
        // GameInf.appearCardnum cards.
        Assert.True(second == null);
        Assert.Equal(GameInf.appearCardnum, Play.Row().Length);
    }

    /// <summary>A level-2 board where every deal may make a prop, with the first seed whose prop is `tools`.</summary>
    static int PropBoard(int tools, bool keepPrefs = false, int from = 1)
    {
        for (int seed = from; ; seed++)
        {
            Play.Fresh(keepPrefs);
            // Fresh restores the game's statics, so these must be set again on every try.
            GameDefind.DJApperaPro = 1;
            GameSave.Instance().GetLevel = 2;
            Play.Board(GameMode.FiveLine, seed, new[] { 2, 64 }, new[] { 2, 64 }, new[] { 2, 64 });
            if (Play.Playable().tools == tools)
                return seed;
        }
    }

    [Fact]
    public void TheWildcardTakesTheValueBelowAndMergesAndItsTutorialShowsOnce()
    {
        int seed = PropBoard(0);
        Assert.True(Play.Open("Canvas/UI_WNP"));
        Play.Click("Canvas/UI_WNP/Exit");
        Assert.False(Play.Open("Canvas/UI_WNP"));
        Play.DropOn(Line0);
        // The wildcard takes the 64 below it and merges into 128, which is also the score.
        Assert.Equal(new[] { 2, 128 }, Play.Column(0));
        Assert.Equal("128", Play.Text("Canvas/UI_Game/Sorce"));
        // Rerunning from the same seed keeps only the PlayerPrefs file, since Fresh resets statics
        // and objects; the tutorial must stay shut.
        PropBoard(0, keepPrefs: true, from: seed);
        Assert.False(Play.Open("Canvas/UI_WNP"));
    }

    [Fact]
    public void TheBombClearsItsColumn()
    {
        PropBoard(1);
        Assert.True(Play.Open("Canvas/UI_Zd_"));
        Play.DropOn(Line0);
        Assert.Empty(Play.Column(0));
        // Only the target column is cleared.
        Assert.Equal(new[] { 2, 64 }, Play.Column(1));
    }

    [Fact]
    public void TheUndoCardIsUsedUpAndGrantsAnUndo()
    {
        PropBoard(2);
        Assert.True(Play.Open("Canvas/UI_CX_"));
        Play.DropOn(Line0);
        Assert.Equal(new[] { 2, 64 }, Play.Column(0));
        Assert.Equal(2, GameSave.Instance().GetCXnum_5);
        Assert.True(Play.Open("Canvas/UI_Game/CheXiao"));
    }

    [Fact]
    public void APropCannotGoOnAnEmptyColumn()
    {
        PropBoard(1);
        CardUI prop = Play.Playable();
        Play.DropOn("Canvas/UI_Game/SetCards/Line4/TouMing");
        Assert.Empty(Play.Column(4));
        Assert.Equal(prop, Play.Playable());
    }
}
