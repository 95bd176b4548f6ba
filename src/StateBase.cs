/*
 * Base for game states: EnterState stores the owning StateMachine and runs InitState, and the
 * two-argument form ignores the previous state. Subclasses set NextState and then call
 * myMgr.ChangeState(this).
 */
using UnityEngine;

public abstract class StateBase : IState
{
    public StateMachine myMgr;
    public abstract IState NextState
    {
        get;
    }

    public  abstract  void  InitState ();
    public  abstract  void  ExitState ();
    public  abstract  void  UpdateState ();

    public  void  EnterState ( StateMachine  stateMachine )
    {
        myMgr = stateMachine;
        InitState();
    }

    public  void  EnterState ( IState lastState, StateMachine  stateMachine )
    {
        EnterState(stateMachine);
    }

}
