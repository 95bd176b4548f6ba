/*
 * Keeps the player's settings, progress and saved board in PlayerPrefs behind a lazily created
 * singleton. Most properties read their key on every get, with a default when the key is missing.
 * On set, they write and save only when the new value differs. Experience and the level-up maximum
 * live only in memory. SetSave and GetSave turn card columns into a JSON string per game mode and
 * back. LastLoginGameTime resets the daily rating-prompt count whenever a new day is stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 游戏的一些存储相关的分装
/// </summary>
public class GameSave
{
    // 单例存储引用
    private static GameSave instanec;
    /// <summary>
    /// The private fields only cache the last value read or written; the PlayerPrefs keys used by
    /// the properties are the real store.
    /// </summary>
    private int HowMangDropCount_5 = 1;//5线统计最小值统计个数 丢弃牌道具
    private int HowManyDropCount_4 = 3;//4线统计最小值个数 丢弃牌道具
    private int CXnum_4 = 1; //4线最大值道具
    private int CXnum_5 = 1; //5线最大值道具
    //记录保存升级进度
    private int Level = 1;
    /// <summary>
    /// Multiplier used by PokesTool.Get_LeveUpNeedExperience: the required experience is this value
    /// times 5000 times the level.
    /// </summary>
    private int Muilple = 1;
    //游戏当前级别升级需要的总经验值
    private float ThisLeveMaxExperience;
    //游戏五线，四线模式  当前模式
    public GameMode gamemode;
    //游戏经验值
    private int Experience;
    //使用查询和储存过的变量
    //五线当前分数
    private int NowSorce_five;
    //四线当前分数
    private int NowSorce_four;
    //特效道具五线第一次
    private int Is_FirstCX;
    //道具撞断丢弃第一次
    private int Is_FirstZD;
    //万能牌双击反转第一次
    private int Is_FirstWNP;
    //五线模式最高纪录
    private int HighestSorce;
    //四线模式最高纪录
    private int HighestSorce_four;
    public int is_havePJ = 0;
    //今天弹出评价解决对话框次数
    private int todayDisplayRateCount;
    //上一次登录游戏时间
    private System.DateTime lastLoginGameTime;

    //私有构造方法
    private GameSave()
    {

    }

    //统一获取单例的方法
    public static GameSave Instance()
    {
        // Created on first use and kept for the rest of the session, so the in-memory values below
        // persist between callers.
        if (instanec == null)
        {
            instanec = new GameSave();
        }
        return instanec;
    }

    public int GetHowMangDropCount_5
    {
        get
        {
            HowMangDropCount_5 = PlayerPrefs.GetInt("GetHowMangDropCount_5", 1);
            return HowMangDropCount_5;
        }
        // Writes and saves only when value differs from the cached field, which holds whatever
        // this getter last read or this setter last wrote.
        set
        {
            if (HowMangDropCount_5 != value)
            {
                HowMangDropCount_5 = value;
                PlayerPrefs.SetInt("GetHowMangDropCount_5", HowMangDropCount_5);
                PlayerPrefs.Save();
                Debug.Log(value + "-*---------丢弃");
            }
        }
    }

    public int GetHowMangDropCount_4
    {
        get
        {
            // A missing key gives 3, the same as the field's initial value.
            HowManyDropCount_4 = PlayerPrefs.GetInt("GetHowMangDropCount_4", 3);
            return HowManyDropCount_4;
        }
        set
        {
            if (HowManyDropCount_4 != value)
            {
                HowManyDropCount_4 = value;
                PlayerPrefs.SetInt("GetHowMangDropCount_4", value);
                PlayerPrefs.Save();
            }
        }
    }
    //游戏级别升级需要的总经验值的属性
    public float GetThisLeveMaxExperience
    {
        // Held only in memory: nothing here writes it to PlayerPrefs, so it is 0 at the start of
        // each session until assigned.
        get
        {
            return ThisLeveMaxExperience;
        }

        set
        {
            if (ThisLeveMaxExperience != value)
            {
                ThisLeveMaxExperience = value;
            }
        }
    }

    /// <summary>
    /// //游戏五线，四线模式
    /// </summary>
    public GameMode GetGameMode
    {
        get
        {
            // A missing key reads as 0 and so as FiveLine; any stored value other than 0 reads as
            // FourLine.
            int key = PlayerPrefs.GetInt("GetGameMode");
            if (key == 0)
            {
                gamemode = GameMode.FiveLine;
            }
            else
            {
                gamemode = GameMode.FourLine;
            }
            return gamemode;
        }

        // Unlike the other setters, this one writes and saves every time, even when the mode is
        // unchanged.
        set
        {
            Debug.Log(value);
            if (value == GameMode.FiveLine)
            {
                gamemode = value;
                PlayerPrefs.SetInt("GetGameMode", 0) ;
                PlayerPrefs.Save();
            }
            else
            {
                Debug.Log("------------------------");
                gamemode = value;
                PlayerPrefs.SetInt("GetGameMode", 1);
                PlayerPrefs.Save();
            }
        }
    }

    //游戏经验值
    public int GetExperience
    {
        // Memory only: it starts at 0 each session and is never written to PlayerPrefs here.
        get
        {
            return Experience;
        }

        set
        {
            if (Experience != value)
            {
                Experience = value;
            }
        }
    }

    //五线当前分数
    public int GetNowSorce_five
    {
        get
        {
            NowSorce_five = PlayerPrefs.GetInt("GetNowSorce_five");
            return NowSorce_five;
        }

        set
        {
            // Compares against the getter rather than the field, so the stored score is read fresh
            // before the comparison.
            if (GetNowSorce_five != value)
            {
                NowSorce_five = value;
                PlayerPrefs.SetInt("GetNowSorce_five", NowSorce_five);
                PlayerPrefs.Save();
            }
        }
    }

    //四线当前分数
    public int GetNowSorce_four
    {
        get
        {
            NowSorce_four = PlayerPrefs.GetInt("GetNowSorce_four");
            return NowSorce_four;
        }

        set
        {
            // Same getter-based comparison as the five-line score.
            if (GetNowSorce_four != value)
            {
                NowSorce_four = value;
                PlayerPrefs.SetInt("GetNowSorce_four", NowSorce_four);
                PlayerPrefs.Save();
            }
        }
    }

    //五线模式特定道具
    public int GetIs_FirstCX
    {
        get
        {
            // Reads 0 when the key has never been set; the setter compares against the cached
            // field like the other persisted properties.
            Is_FirstCX = PlayerPrefs.GetInt("First_CX");
            return Is_FirstCX;
        }

        set
        {
            if (Is_FirstCX != value)
            {
                Is_FirstCX = value;
                PlayerPrefs.SetInt("First_CX", Is_FirstCX);
                PlayerPrefs.Save();
            }
        }
    }

    //4线道具破特效数量
    public int GetCXnum_4
    {
        get
        {
            // A missing key gives 1, which is also the field's initial value.
            CXnum_4 = PlayerPrefs.GetInt("GetCXnum_4", 1);
            return CXnum_4;
        }

        set
        {
            if (CXnum_4 != value)
            {
                CXnum_4 = value;
                PlayerPrefs.SetInt("GetCXnum_4", CXnum_4);
                PlayerPrefs.Save();
            }
        }
    }

    //5线道具破特效数量
    public int GetCXnum_5
    {
        get
        {
            CXnum_5 = PlayerPrefs.GetInt("GetCXnum_5", 1);
            return CXnum_5;
        }

        set
        {
            if (CXnum_5 != value)
            {
                CXnum_5 = value;
                PlayerPrefs.SetInt("GetCXnum_5", CXnum_5);
                PlayerPrefs.Save();
            }
        }
    }
    //道具撞断丢弃第一次
    public int GetIs_FirstZD
    {
        get
        {
            Is_FirstZD = PlayerPrefs.GetInt("First_ZD");
            return Is_FirstZD;
        }

        set
        {
            if (Is_FirstZD != value)
            {
                Is_FirstZD = value;
                PlayerPrefs.SetInt("First_ZD", Is_FirstZD);
                PlayerPrefs.Save();
            }
        }
    }

    //万能牌双击反转第一次
    public int GetIs_FirstWNP
    {
        get
        {
            Is_FirstWNP = PlayerPrefs.GetInt("First_WNP");
            return Is_FirstWNP;
        }

        set
        {
            if (Is_FirstWNP != value)
            {
                Is_FirstWNP = value;
                PlayerPrefs.SetInt("First_WNP", Is_FirstWNP);
                PlayerPrefs.Save();
            }
        }
    }

    //五线模式最高纪录
    public int GetHighestSorce_five
    {
        //5线模式最高纪录
        get
        {
            // These keys default to 0. The setter stores any value that differs from the cached
            // one and does not check that the new value is higher.
            HighestSorce = PlayerPrefs.GetInt("MaxScore_five", 0);
            return HighestSorce;
        }
        //当最高纪录需要更改时
        set
        {
            if (HighestSorce != value)
            {
                HighestSorce = value;
                PlayerPrefs.SetInt("MaxScore_five", HighestSorce);
                PlayerPrefs.Save();
            }

        }
    }

    //四线模式最高纪录
    public int GetHighestSorce_four
    {
        //4线模式最高纪录
        get
        {
            HighestSorce_four = PlayerPrefs.GetInt("MaxScore_four", 0);
            return HighestSorce_four;
        }
        //当最高纪录需要更改时
        set
        {
            if (HighestSorce_four != value)
            {
                HighestSorce_four = value;
                PlayerPrefs.SetInt("MaxScore_four", HighestSorce_four);
                PlayerPrefs.Save();
            }

        }
    }

    //当前级别
    public int GetLevel
    {
        get
        {
            // Level is 1 when never saved; PokesTool.Is_CreateProCard refuses item cards while the
            // level is 1 or below.
            Level = PlayerPrefs.GetInt("GetLevel", 1);
            return Level;
        }

        set
        {
            if (Level != value)
            {
                Level = value;
                PlayerPrefs.SetInt("GetLevel", Level);
                PlayerPrefs.Save();
            }
        }
    }

    //当前级别升级经验需求倍率
    public int GetMuilple
    {
        get
        {
            // Defaults to 1, so an unsaved game needs 5000 times the level.
            Muilple = PlayerPrefs.GetInt("GetMuilple", 1);
            return Muilple;
        }

        set
        {
            if (Muilple != value)
            {
                Muilple = value;
                PlayerPrefs.SetInt("GetMuilple", Muilple);
                PlayerPrefs.Save();
            }
        }
    }
    //将当前牌界面所有牌保存到playerprefs  并返回json字符串
    public string SetSave(List<List<int>> list, GameMode thismode)
    {
        // Both branches build the same JSON and differ only in the key, CardSave5 or CardSave4.
        // The root holds Count, then one object per column named Column_0, Column_1 and so on,
        // each with its own Count and its values under the keys 0, 1, 2. The columns [[2, 4], []]
        // give a root Count of 2, a Column_0 of Count 2 with 0: 2 and 1: 4, and a Column_1 of
        // Count 0.
        if (thismode == GameMode.FiveLine)
        {
            //创建总的json数据对象
            JsonData jdata = new JsonData();

            //添加总体的大小数据
            jdata["Count"] = list.Count;

            //遍历列表
            for (int i = 0; i < list.Count; i++)
            {
                //创建存储某一列的数据的对象
                JsonData jd = new JsonData();

                //将这一列的大小添加进去
                jd["Count"] = list[i].Count;

                //遍历该列表所有的数据
                for (int j = 0; j < list[i].Count; j++)
                {
                    //将当前牌值存储
                    jd[j.ToString()] = list[i][j];
                }

                //将当前列数据加到 jsondata里
                jdata["Column_" + i.ToString()] = jd;
            }

            PlayerPrefs.SetString("CardSave5", jdata.ToJson());
            PlayerPrefs.Save();
            return jdata.ToJson();
        }
        else
        {
            //创建总的json数据对象
            JsonData jdata = new JsonData();

            //添加总体的大小数据
            jdata["Count"] = list.Count;

            //遍历列表
            for (int i = 0; i < list.Count; i++)
            {
                //创建存储某一列的数据的对象
                JsonData jd = new JsonData();

                //将这一列的大小添加进去
                jd["Count"] = list[i].Count;

                //遍历该列表所有的数据
                for (int j = 0; j < list[i].Count; j++)
                {
                    //将当前牌值存储
                    jd[j.ToString()] = list[i][j];
                }

                //将当前列数据加到 jsondata里
                jdata["Column_" + i.ToString()] = jd;
            }

            PlayerPrefs.SetString("CardSave4", jdata.ToJson());
            PlayerPrefs.Save();
            return jdata.ToJson();
        }
    }

    /// <summary>
    /// 获取保存的方法
    /// </summary>
    /// <returns>返回那些牌的数据</returns>
    public List<List<int>> GetSave(GameMode thismode)
    {
        //创建返回方法
        List<List<int>> list = new List<List<int>>();
        // Reads only the key for the requested mode, so a board saved in one mode is never
        // returned for the other.
        if (thismode == GameMode.FiveLine)
        {
            // Any failure, such as an absent save, unparsable text or a missing Column entry,
            // lands in the empty catch. The method still returns, holding only the columns
            // completed before the failure, possibly none.
            try
            {
                //从保存的playerprefs 获取总的数据
                JsonData jd = JsonMapper.ToObject(PlayerPrefs.GetString("CardSave5"));

                //将保存的数据转化成list
                for (int i = 0; i < (int)jd["Count"]; i++)
                {
                    //创建列表变量
                    List<int> _list = new List<int>();

                    //获取某一列的所有的数据
                    JsonData _jd = jd["Column_" + i.ToString()];

                    //添加数据到列表
                    for (int j = 0; j < (int)_jd["Count"]; j++)
                    {
                        // The explicit int cast on JsonData needs the stored value to be an int;
                        // any other JSON type throws and ends in the catch.
                        _list.Add((int)_jd[j.ToString()]);
                    }

                    //将创建好的数据添加到返回列表里
                    list.Add(_list);
                }
            }
            catch
            {

            }
        }
        else
        {
            try
            {
                //从保存的playerprefs 获取总的数据
                JsonData jd = JsonMapper.ToObject(PlayerPrefs.GetString("CardSave4"));

                //将保存的数据转化成list
                for (int i = 0; i < (int)jd["Count"]; i++)
                {
                    //创建列表变量
                    List<int> _list = new List<int>();

                    //获取某一列的所有的数据
                    JsonData _jd = jd["Column_" + i.ToString()];

                    //添加数据到列表
                    for (int j = 0; j < (int)_jd["Count"]; j++)
                    {
                        _list.Add((int)_jd[j.ToString()]);
                    }

                    //将创建好的数据添加到返回列表里
                    list.Add(_list);
                }
            }
            catch
            {

            }
        }
        // Callers get an empty list, not null, when nothing could be read.
        return list;
    }
    public int TodayDisplayRateCount
    {
        get
        {
            // Defaults to 0; PokesTool.LeveUpCloseOutAD_PJ compares it with
            // GameDefind.OutIrateCount, and PokesTool.ShowPJ increments it.
            todayDisplayRateCount = PlayerPrefs.GetInt("TodayDisplayRateCount", 0);
            return todayDisplayRateCount;
        }
        set
        {
            // An increment such as ShowPJ's ++ runs the getter and then this setter with the
            // stored value plus one, so the field differs and the new count is saved.
            if (todayDisplayRateCount != value)
            {
                todayDisplayRateCount = value;
                PlayerPrefs.SetInt("TodayDisplayRateCount", todayDisplayRateCount);
                PlayerPrefs.Save();
            }
        }
    }
    public System.DateTime LastLoginGameTime
    {
        get
        {
            // When nothing is stored, the default is the current time minus 5 days, 5 hours, 5
            // minutes and 5 seconds, so a setter call with the current time finds a different date
            // and stores it. The string is written and parsed with DateTime's culture-dependent
            // formatting.
            lastLoginGameTime = System.DateTime.Parse(PlayerPrefs.GetString("LastLoginGameTime", (System.DateTime.Now - new System.TimeSpan(5, 5, 5, 5)).ToString()));
            return lastLoginGameTime;
        }
        set
        {
            // The date is compared with the stored login's. A value on the same day is ignored,
            // and neither the stored time nor the rate count changes. Otherwise the daily prompt
            // count resets to 0 before the new time is stored.
            if (LastLoginGameTime.Date != value.Date)
            {
                lastLoginGameTime = value;
                todayDisplayRateCount = 0;
                PlayerPrefs.SetInt("TodayDisplayRateCount", todayDisplayRateCount);
                PlayerPrefs.SetString("LastLoginGameTime", lastLoginGameTime.ToString());
                PlayerPrefs.Save();
            }
        }
    }
}
