/*
 * Opens UI_FuHuo on entry and closes it on exit; the UI's single callback moves the machine to
 * StateEnd.
 */
using UnityEngine;

public class StateFuHuo : StateBase
{
    IState next;
    public override IState NextState {
        get {return next; }
    }

    public override void ExitState()
    {
        UIMgr.Instance().CloseUI("UI_FuHuo");
    }

    public override void InitState()
    {
        UI_FuHuo UI = (UI_FuHuo)UIMgr.Instance().GetUI("UI_FuHuo");
        UI.StateInit(GoNext);
    }

    public override void UpdateState()
    {
    }
    private void GoNext()
    {
        next = new StateEnd();
        myMgr.ChangeState( this );
    }                     
}
