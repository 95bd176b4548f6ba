/*
 * Lobby state: opens UI_Start, destroys the banner ad, and moves to StateGaming when the UI calls
 * back; UI_Start is closed on exit.
 */
using UnityEngine;

public class StateLobby : StateBase
{
    IState next;
    public override IState NextState {
        get { return next; }
    }

    public override void ExitState()
    {
        UIMgr.Instance().CloseUI("UI_Start");
    }

    public override void InitState()
    {
        UI_Start UI = (UI_Start)UIMgr.Instance().GetUI("UI_Start");
        UI.StateInit(GoNext);
        AndroidSDK.Instance.CAll_DestroyBannerAd();
    }

    public override void UpdateState()
    {
    }
    private void GoNext()
    {
        next = new StateGaming();
        myMgr.ChangeState( this );
    }
}
