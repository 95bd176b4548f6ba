/*
 * Restart stands for quitting and relaunching: Host.Quit, then a fresh state that keeps the
 * PlayerPrefs file, then a new start. The tests check that each mode keeps its own board and score
 * across a restart. They also check that the results screen's best reaches the local Game Center
 * fallback.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static ScreenTests;

/// <summary>Quit and resume, each mode's own board; Game Center through Social's local fallback.</summary>
public class SaveTests
{
    static void Restart()
    {
        Host.Quit();
        Play.Fresh(keepPrefs: true);
        Play.Start();
    }

    [Fact]
    public void QuitSavesTheBoardAndTheNextStartRestoresEachModesOwn()
    {
        Play.Fresh();
        Play.Board(GameMode.FourLine, 1);
        Play.DropOn("Canvas/UI_Game/SetCards/Line2/TouMing");
        int[] four = Play.Column(2);
        Restart();
        // The lobby shows the last mode played.
        Assert.Equal("FourLine", Play.Text("Canvas/UI_Start/Mode"));
        Play.Click("Canvas/UI_Start/FiveLine");
        // The five-column board was never saved, so it opens empty even though column 2 of the
        // four-column board holds a card.
        Assert.Empty(Play.Column(2));
        for (int i = 0; i < 4; i++)
            Play.DropOn("Canvas/UI_Game/SetCards/Line" + i + "/TouMing");
        var five = Enumerable.Range(0, 5).Select(Play.Column).ToList();
        string score = Play.Text("Canvas/UI_Game/Sorce");
        Restart();
        Assert.Equal("FiveLine", Play.Text("Canvas/UI_Start/Mode"));
        Play.Click("Canvas/UI_Start/FiveLine");
        Assert.Equal(five, Enumerable.Range(0, 5).Select(Play.Column));
        Assert.Equal(score, Play.Text("Canvas/UI_Game/Sorce"));
        Play.Click("Canvas/UI_Game/Home");
        Play.Click("Canvas/UI_Start/FourLine");
        Assert.Equal(four, Play.Column(2));
    }

    [Fact]
    public void TheResultsReportTheModesBestToItsLeaderboard()
    {
        Play.Fresh();
        GameSave.Instance().GetHowMangDropCount_4 = 0;
        GameSave.Instance().GetHighestSorce_four = 700;
        // Four full columns and no bin drops end the game as soon as the board opens.
        Play.Board(GameMode.FourLine, 1, Full(128), Full(256), Full(512), Full(1024));
        Assert.True(Social.localUser.authenticated);
        Assert.Equal("700", Play.Text("Canvas/UI_End/Best"));
        Play.Click("Canvas/UI_End/Home");
        var shown = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(shown);
        // The leaderboard prints to standard output, so it is captured here and the console is put
        // back even if the click fails.
        try { Play.Click("Canvas/UI_Start/Leaderboard"); }
        finally { Console.SetOut(console); }
        Assert.Contains(GameCenterManager.Instance.LeaderboardId[1] + ": 700", shown.ToString());
        Assert.Equal(700, GameCenterManager.Instance.boardInfos[1].localScore);
    }
}
