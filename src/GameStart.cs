using System;
using UnityEngine;

/// <summary>
/// 游戏入口: builds the scene objects that the scripts reach and starts the screens at the lobby.
/// </summary>
public static class GameStart
{
    [RuntimeInitializeOnLoadMethod]
    static void Begin()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
        canvas.transform.position = new Vector3(540, 960, 0);
        canvas.AddComponent<UIMgr>();

        GameObject manager = new GameObject("GameManager");
        manager.AddComponent<CardManager>();
        manager.AddComponent<SDKTool>();

        GameCenterManager gameCenter = GameCenterManager.Instance;
        GameSave.Instance().LastLoginGameTime = DateTime.Now;
        new StateMachine().StartStateMachine(new StateLobby());
    }
}
