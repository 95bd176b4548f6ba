/*
 * Main play state: opens UI_Game with two callbacks, one leading to StateEnd and one back to
 * StateLobby, and closes UI_Game on exit.
 */
using UnityEngine;


/// <summary>
///正式玩游戏状态
/// </summary>
public class StateGaming : StateBase
{
    IState next;
    public override IState NextState {
        get {return next; }
    }

    public override void ExitState()
    {
        UIMgr.Instance().CloseUI("UI_Game");
    }

    public override void InitState()
    {
        UI_Game UI = (UI_Game)UIMgr.Instance().GetUI("UI_Game");
        UI.StateInit(GoNext, GoBack);
    }

    public override void UpdateState()
    {
    }

    private void GoNext()
    {
        next = new StateEnd();
        myMgr.ChangeState(this);
    }
    private void GoBack()
    {
        next = new StateLobby();
        myMgr.ChangeState(this);
    }
}
