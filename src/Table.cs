/*
 * Lazily created singleton that holds the current game mode in memory, seeded from
 * GameSave.GetGameMode when first built.
 */
using System.Collections.Generic; 
using UnityEngine;

/// <summary>
/// 桌面类
/// 显示列表，初始数据
/// </summary> 
public class Table
{
    #region 变量声明
    private static Table _instance;
    public List<int> Cut_num = new List<int>();//初始显示值
    //存档游戏模式
    private GameMode mod = GameSave.Instance().GetGameMode;
    #endregion
    #region 自定义方法
    public static Table Instance()
    {
        if (_instance == null)
        {
            _instance = new Table();
        }
        return _instance;
    }

    private Table()
    {
    }

    //游戏模式枚举
    public GameMode NowGameMode
    {
        get
        {
            return mod;
        }

        // Changes only this in-memory value; the mode is persisted only through
        // GameSave.GetGameMode.
        set
        {
            if (mod != value)
            {
                mod = value;
            }
        }
    }
    #endregion
}
