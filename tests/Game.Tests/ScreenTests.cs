/*
 * Checks the lobby, the two modes, the results screen's buttons and the revive screen through
 * Play, and the StateMachine on its own through the Screen double. Full is shared with the other
 * test classes as a ready-made full column.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start, the lobby's modes, the results screen and the state machine.</summary>
public class ScreenTests
{
    /// <summary>
    /// Eight cards bottom first, 2 and 4 alternating so nothing merges, with `top` as the card a
    /// drop would meet.
    /// </summary>
    public static int[] Full(int top) => new[] { 2, 4, 2, 4, 2, 4, 2, top };

    [Fact]
    public void StartOpensTheLobby()
    {
        Play.Fresh();
        Play.Start();
        Assert.Contains("UI_Start", Host.Show());
        Assert.Equal("FiveLine", Play.Text("Canvas/UI_Start/Mode"));
        Assert.False(Play.Open("Canvas/UI_Game"));
    }

    [Theory]
    [InlineData("FiveLine", GameMode.FiveLine, 5)]
    [InlineData("FourLine", GameMode.FourLine, 4)]
    public void ModeChoiceOpensTheBoardWithItsColumns(string button, GameMode mode, int lines)
    {
        Play.Fresh();
        Play.Start();
        Play.Click("Canvas/UI_Start/" + button);
        Host.Wait(0.5f);
        Assert.False(Play.Open("Canvas/UI_Start"));
        Assert.Equal(mode, Table.Instance().NowGameMode);
        // Counts which of Line0 to Line5 are active, so a sixth column would also be caught.
        Assert.Equal(lines, Enumerable.Range(0, 6).Count(i => Play.Open("Canvas/UI_Game/SetCards/Line" + i)));
        Assert.Equal(GameInf.appearCardnum, Play.Row().Length);
    }

    [Theory]
    [InlineData("Again", "Canvas/UI_Game")]
    [InlineData("Home", "Canvas/UI_Start")]
    public void ResultsLeadToANewBoardOrTheLobby(string button, string screen)
    {
        Play.Fresh();
        GameSave.Instance().GetHowMangDropCount_5 = 0;
        GameSave.Instance().GetNowSorce_five = 300;
        // Five full columns leave no move, so the results open as the board loads.
        Play.Board(GameMode.FiveLine, 1, Full(128), Full(256), Full(512), Full(1024), Full(128));
        Assert.True(Play.Open("Canvas/UI_End"));
        Assert.Equal("300", Play.Text("Canvas/UI_End/Score"));
        Play.Click("Canvas/UI_End/" + button);
        Host.Wait(0.5f);
        Assert.False(Play.Open("Canvas/UI_End"));
        Assert.True(Play.Open(screen));
        if (button == "Again")
            Assert.Empty(Play.Column(0));
    }

    [Fact]
    public void TheReviveScreenGoesOnToTheResults()
    {
        Play.Fresh();
        Play.Start();
        // The revive state is entered directly, with no game played.
        new StateMachine().StartStateMachine(new StateFuHuo());
        Play.Click("Canvas/UI_FuHuo/Continue");
        Assert.False(Play.Open("Canvas/UI_FuHuo"));
        Assert.True(Play.Open("Canvas/UI_End"));
    }

    /// <summary>
    /// Counts its enters and exits; NextState hands back whatever Next holds, so a test chooses
    /// where ChangeState leads.
    /// </summary>
    class Screen : IState
    {
        public IState Next;
        public int Entered, Exited;
        public IState NextState => Next;
        public void InitState() { }
        public void ExitState() => Exited++;
        public void UpdateState() { }
        public void EnterState(StateMachine stateMachine) => Entered++;
        public void EnterState(IState lastState, StateMachine stateMachine) => Entered++;
    }

    [Fact]
    public void StateMachineIgnoresAStaleStateAndAnEmptyRequest()
    {
        var lobby = new Screen();
        var game = new Screen();
        var machine = new StateMachine();
        machine.StartStateMachine(lobby);
        // With Next still null, asking the current state to change does nothing.
        machine.ChangeState(lobby);
        Assert.Equal(0, lobby.Exited);
        lobby.Next = game;
        machine.ChangeState(lobby);
        Assert.Equal((1, 1), (lobby.Exited, game.Entered));
        lobby.Next = new Screen();
        // lobby is no longer current, so changing from it is ignored even with a Next set.
        machine.ChangeState(lobby);
        Assert.Equal(1, lobby.Exited);
    }
}
