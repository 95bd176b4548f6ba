/*
 * End screen state: entering opens UI_End, hands it callbacks to replay (StateGaming) or return to
 * the lobby (StateLobby), and destroys the banner ad; leaving closes UI_End.
 */
using UnityEngine;

public class StateEnd : StateBase
{
    IState next;
    /// <summary>
    /// 下一个状态
    /// </summary>
    public override IState NextState
    {
        get { return next; }

    }
    public override void ExitState()
    {
        UIMgr.Instance().CloseUI("UI_End");
    }

    public override void InitState()
    {
        UI_End UI = (UI_End)UIMgr.Instance().GetUI("UI_End",true);
        UI.StateInit(Gonext);
        UI.GoToStart(GoToStart);
        AndroidSDK.Instance.CAll_DestroyBannerAd();
    }

    public override void UpdateState()
    {
    }
    public void Gonext()
    {
        next = new StateGaming();
        // next must be set before ChangeState, which reads NextState.
        myMgr.ChangeState(this);
    }
    public void GoToStart()
    {
        next = new StateLobby();
        myMgr.ChangeState(this);
    }

}
