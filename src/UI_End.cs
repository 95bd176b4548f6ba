using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// 结算界面: the score of the game that ended and the mode's best, which goes to the mode's leaderboard.
/// </summary>
public class UI_End : UIBase
{
    public TextMeshProUGUI Score;
    public TextMeshProUGUI Best;
    public Button Again;//再来一局
    public Button Home;//回到大厅

    void Awake()
    {
        GameMode mode = Table.Instance().NowGameMode;
        int best = mode == GameMode.FiveLine ? GameSave.Instance().GetHighestSorce_five : GameSave.Instance().GetHighestSorce_four;
        Score.text = PokesTool.HuanSuan(UI_Game.LastSorce);
        Best.text = PokesTool.HuanSuan(best);
        GameCenterManager.Instance.ReportScore(best, GameCenterManager.Instance.LeaderboardId[(int)mode], delegate (bool success)
        {
            Debug.Log("上报分数: " + success);
        });
    }

    public void StateInit(Action again)
    {
        Again.onClick.AddListener(delegate { again(); });
    }

    public void GoToStart(Action home)
    {
        Home.onClick.AddListener(delegate { home(); });
    }
}
