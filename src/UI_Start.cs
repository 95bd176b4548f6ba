using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// 大厅界面: chooses five or four columns, and shows the leaderboards.
/// </summary>
public class UI_Start : UIBase
{
    public Button FiveLine;//五线模式按钮
    public Button FourLine;//四线模式按钮
    public Button Leaderboard;//排行榜按钮
    public TextMeshProUGUI Mode;//上次的模式
    private Action callback;

    void Awake()
    {
        FiveLine.onClick.AddListener(delegate { ChooseMode(GameMode.FiveLine, 5); });
        FourLine.onClick.AddListener(delegate { ChooseMode(GameMode.FourLine, 4); });
        Leaderboard.onClick.AddListener(GameCenterManager.Instance.ShowLeaderboardUI);
        Mode.text = Table.Instance().NowGameMode.ToString();
    }

    public void StateInit(Action callback)
    {
        this.callback = callback;
    }

    private void ChooseMode(GameMode mode, int lines)
    {
        Table.Instance().NowGameMode = mode;
        GameInf.MAXLine = lines;
        callback();
    }
}
