using UnityEngine;

/// <summary>
/// The small types that the screens, cards and SDK wrappers share.
/// </summary>
public interface IState
{
    IState NextState { get; }
    void InitState();
    void ExitState();
    void UpdateState();
    void EnterState(StateMachine stateMachine);
    void EnterState(IState lastState, StateMachine stateMachine);
}

//游戏模式  五线存为0
public enum GameMode
{
    FiveLine,
    FourLine
}

//牌的状态
public enum CardState
{
    New,
    MoveAble,
    Idle,
    Delete
}

public enum TweenType
{
    Once,
    Loop,
    PingPong
}

public enum TweenObjType
{
    Position,
    Rotation,
    Scale
}

public delegate void CardCheng();
public delegate void SDKGameEvent();
public delegate void SDKGameEvent<T>(T value);
public delegate void GameCenterSign(bool success);
public delegate void UploadLeaderboard(bool success);
public delegate void UploadAchievement(bool success);

/// <summary>
/// 道具牌: HePaiZhiQian runs before the prop merges, HePaiOver after.
/// </summary>
public interface IInterfaceCard
{
    void HePaiZhiQian(Transform zuihoucard, Transform daoshudiercard);
    void HePaiOver(Transform card);
}

public interface IInterfaceCX
{
}

public interface IInterfaceZD
{
}

public interface IInterfaceWNP
{
    void HePaiOver();
}
