/*
 * Tests the rules below the screens without the full game flow: the per-mode board save across
 * runs, the draw weights and hard window of CardManager and of the static PokesTool, and the daily
 * rate count across restarts. Each test starts with Play.Fresh. Later runs keep the PlayerPrefs
 * file so they can read what earlier runs wrote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Rules under the board: the save through PlayerPrefs, the draws, the daily count.</summary>
public class RuleTests
{
    [Fact]
    public void BoardSaveRoundTripsThroughPlayerPrefsPerMode()
    {
        Play.Fresh();
        var board = new List<List<int>> { new List<int> { 2, 4 }, new List<int>(), new List<int> { 1024 } };
        GameSave.Instance().SetSave(board, GameMode.FiveLine);
        Play.Fresh(keepPrefs: true);
        Assert.Equal(board, GameSave.Instance().GetSave(GameMode.FiveLine));
        Assert.Empty(GameSave.Instance().GetSave(GameMode.FourLine));
        // A score cleared in a new run before it is read is stored too.
        GameSave.Instance().GetNowSorce_five = 300;
        Play.Fresh(keepPrefs: true);
        GameSave.Instance().GetNowSorce_five = 0;
        Play.Fresh(keepPrefs: true);
        Assert.Equal(0, GameSave.Instance().GetNowSorce_five);
    }

    static CardManager Cards()
    {
        Play.Fresh();
        // A bare CardManager on a new object, with no game started.
        return new GameObject("GameManager").AddComponent<CardManager>();
    }

    [Fact]
    public void DrawWeightsShiftTowardTheSmallerCards()
    {
        CardManager cards = Cards();
        UnityEngine.Random.InitState(3);
        int first = cards.GetAppearNum();
        int index = cards.Card_num.IndexOf(first);
        var expected = Enumerable.Range(0, 6).Select(i =>
            40 * (i + 1) + (i < index ? (i + 1) * 2 : i == 5 ? 0 : -(5 - i) * 2)).ToList();
        Assert.Equal(expected, cards.Card_pro);
        for (int i = 0; i < 200; i++)
            Assert.Contains(cards.GetAppearNum(), cards.Card_num);
    }

    [Fact]
    public void HardDrawsOnlyInTheirWindowAndWithoutTheSmallestBottomCard()
    {
        CardManager cards = Cards();
        Table.Instance().NowGameMode = GameMode.FiveLine;
        cards.EachLineLastCard.AddRange(new[] { 16, 4, 32 });
        // At 3 minutes the hard mode is off and any value may come.
        cards.PlayerTime = 3 * 60;
        Assert.False(cards.Is_OpenKenRen());
        for (int i = 0; i < 200; i++)
            Assert.Contains(cards.GetAppearNum(), cards.Card_num);
        cards.PlayerTime = 6 * 60 + 1;
        for (int i = 0; i < 200; i++)
            Assert.NotEqual(4, cards.GetAppearNum());
        // Past 6 minutes the smallest of the last cards, 4, is never dealt and is recorded in
        // notoutcard.
        Assert.Equal(4, cards.notoutcard);
        cards.PlayerTime = 8 * 60;
        Assert.False(cards.Is_OpenKenRen());
        // At 8 minutes the check reports off and resets the clock to 0.
        Assert.Equal(0, cards.PlayerTime);
        for (int i = 0; i < 200; i++)
            Assert.Contains(cards.GetAppearNum(), cards.Card_num);
    }

    [Fact]
    public void PokesToolsDrawsShiftTheWeightsOnceAndKeepTheHardWindow()
    {
        Play.Fresh();
        UnityEngine.Random.InitState(3);
        for (int n = 0; n < 200; n++)
        {
            List<int> before = PokesTool.Card_pro.ToList();
            int k = PokesTool.Card_num.IndexOf(PokesTool.GetAppearNum());
            // The shift is only checked while the six weights still rise strictly, the shape the
            // formula assumes.
            if (before.Count == 6 && before.Zip(before.Skip(1)).All(p => p.First < p.Second))
                Assert.Equal(before.Select((t, j) => t + (j < k ? 2 * (j + 1) : -2 * (5 - j))), PokesTool.Card_pro);
        }
        Table.Instance().NowGameMode = GameMode.FiveLine;
        PokesTool.EachLineLastCard.AddRange(new[] { 16, 4, 32 });
        PokesTool.PlayerTime = 6 * 60 + 1;
        for (int i = 0; i < 200; i++)
            Assert.NotEqual(4, PokesTool.GetAppearNum());
        // Drawing in the window leaves PokesTool's clock as set.
        Assert.Equal(6 * 60 + 1, PokesTool.PlayerTime);
    }

    [Fact]
    public void ANewDayResetsTheDailyRateCount()
    {
        Play.Fresh();
        // A login dated yesterday must reset the count on start.
        PlayerPrefs.SetString("LastLoginGameTime", DateTime.Now.AddDays(-1).ToString());
        PlayerPrefs.SetInt("TodayDisplayRateCount", 4);
        PlayerPrefs.Save();
        Play.Fresh(keepPrefs: true);
        Play.Start();
        Assert.Equal(0, GameSave.Instance().TodayDisplayRateCount);
        PlayerPrefs.SetInt("TodayDisplayRateCount", 2);
        PlayerPrefs.Save();
        Play.Fresh(keepPrefs: true);
        Play.Start();
        // No login time is written here, so the test relies on the previous start having stored
        // today's; the count then survives.
        Assert.Equal(2, GameSave.Instance().TodayDisplayRateCount);
        PlayerPrefs.SetString("LastLoginGameTime", DateTime.Now.AddYears(-1).ToString());
        PlayerPrefs.Save();
        Play.Fresh(keepPrefs: true);
        Play.Start();
        Assert.Equal(0, GameSave.Instance().TodayDisplayRateCount);
    }
}
