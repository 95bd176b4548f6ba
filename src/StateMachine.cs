/*
 * Holds the current state and switches it when that state asks.
 */
using UnityEngine;

public class StateMachine
{
    private IState mlastState;
    private IState mCurrentState;

    public virtual void StartStateMachine(IState StartState)
    {
        if (StartState != null)
        {
            mCurrentState = StartState;
            mCurrentState.EnterState(this);
        }
    }

public void ChangeState( IState fromState ) {
        // Requests from a state that is no longer current are ignored, and a null NextState keeps
        // the current state. Otherwise the old state exits before the new one enters.
        if (fromState == mCurrentState) {
            IState newstate = mCurrentState.NextState;
            if (newstate != null) {
                if (mCurrentState != null)
                    mCurrentState.ExitState();
                mlastState = mCurrentState;
                mCurrentState = newstate;
                mCurrentState.EnterState( mlastState , this );
            }
        }
    }
}
