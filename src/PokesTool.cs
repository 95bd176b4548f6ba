/*
 * Static state and helpers for card play. It runs the same weighted draw and time-based value
 * exclusion as CardManager, but on its own static fields. It also holds checks on the tools values
 * of dragged cards, column placement and item-card creation, and it works out experience needs and
 * number formatting. It drives the rating or ad prompt too. The draw runs from GetAppearNum to
 * Is_OpenKenRen, which calls FiveLineOutCardDeal to set notoutcard before the draw list is built.
 * Several methods reach into GameSave, Table and components on the transforms they are given, so
 * those must already exist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//新的卡牌数值调整
//牌的基础数值
public static class PokesTool
{
    #region 变量
    /// <summary>
    /// Separate from CardManager.Card_num; changing one list does not change the other.
    /// </summary>
    public static List<int> Card_num = new List<int>() { 2, 4, 8, 16, 32, 64 };
    public static List<int> EachLineLastCard = new List<int>();//每条线底部最小牌的集合
    public static int notoutcard = -1;//坑人牌值存储
    public static int ContineDestory = 0;//消除计数
    /// <summary>
    /// Is_CanSet compares this card against the target column and calls HeBinCard_ReadyEvent on it.
    /// </summary>
    public static Transform MoveCard;//当前移动的牌
    private static int returnbacknum = -1;//随机变量
    /// <summary>
    /// Same threshold layout as CardManager.Card_pro, kept across calls for the whole app session.
    /// </summary>
    public static List<int> Card_pro = new List<int>();
    public static bool Is_FirstRunApp = true; //是否第一次运行游戏
    private static int LastOutCardNum = -1; //上一次随机出来的牌值
    public static float PlayerTime; //玩家游玩游戏的时间
    public static bool is_changefather = false;//是否改变手牌层的挂载物体
    public static bool is_move = false;//是否在移动
    /// <summary>
    /// When true, Is_CreateProCard refuses to create another item card.
    /// </summary>
    public static bool is_haveProCard = false;//是否有牌被破出
    public static bool is_canhepai = false;
    public static List<string> CheXiaoUse = new List<string>();//之前用过的牌
    public static Transform Maxnumparent;//当前最大值的牌

    //本次撤销中要处理的牌组名字
    public static List<string> chexiaoyongNewCards = new List<string>();

    /// <summary>
    /// 决定坑人操作
    /// </summary>
    public static bool Is_OpenKenRen()
    {
        // Same time windows as CardManager.Is_OpenKenRen, applied to the static PlayerTime, which
        // is reset to 0 once both windows have passed.
        int gametime = (int)(PlayerTime / 60);
        //不开坑
        if (gametime <= GameDefind.NormalGameTime)//（GameDefind.NormalGameTime 普通模式分钟数）
        {
            return false;
        }
        else if (gametime > GameDefind.NormalGameTime && gametime <= GameDefind.NormalGameTime + GameDefind.DifficultGameTime)//（GameDefind.DifficultGameTime自定义分） 开启普通坑人模式
        {
            FiveLineOutCardDeal();
            if (gametime > GameDefind.NormalGameTime + GameDefind.DifficultGameTime)
            {
                PlayerTime = 0;
            }
            return true;
        }
        else//超过坑人时间后重新开始  
        {
            PlayerTime = 0;
            return false;
        }
    }

    /// <summary>
    /// 去概率
    /// </summary>
    public static int GetAppearNum()
    {

        List<int> cards = new List<int>();
        foreach (var item in Card_num)
        {
            cards.Add(item);
        }
        //如果处于5条线 坑人模式，会把 notoutcard 参数用来判断是否坑人，当 notoutcard 不为 -1 时开始不重复坑
        if (Is_OpenKenRen())
        {
            Debug.Log("进入坑人模式   ：   " + notoutcard);
            if (notoutcard != -1)
            {
                cards.Remove(notoutcard);
            }
        }
        //判断概率是否错误
        // A draw list that lost or regained the excluded card needs new weights too.
        if (Card_pro.Count != cards.Count)
        {
            // Removing notoutcard leaves five values against six thresholds, so the first draw in
            // the window rebuilds with 40 through 200 and later rolls run from 0 to 199; leaving
            // the window rebuilds again for six values.
            returnbacknum = -1;
        }
        for (int i = 0; i < Card_pro.Count; i++)
        {
            if (i <= Card_pro.Count - 2 && Card_pro[i] >= Card_pro[i + 1])
            {
                returnbacknum = -1;//牌必须从权重最小的开始
            }
        }

        //设置出来的牌
        int num = -1;
        if (returnbacknum == -1)
        {
            //初始化每次出牌的概率
            Card_pro.Clear();
            for (int i = 0; i < cards.Count; i++)
            {
                Card_pro.Add(40 * (i + 1));
            }
            returnbacknum = cards[UnityEngine.Random.Range(0, cards.Count)];
            for (int i = 0; i < cards.Count; i++)
            {
                if (cards[i] == returnbacknum)
                {
                    num = i;
                }
            }
            for (int i = 0; i < Card_pro.Count; i++)
            {
                if (i < num)
                {
                    Card_pro[i] = Card_pro[i] + (i + 1) * 2;
                }
                else if (i == num)
                {
                    Card_pro[i] = Card_pro[i] - (Card_pro.Count - 1 - i) * 2;
                }
                else if (i > num && i != Card_pro.Count - 1)
                {
                    Card_pro[i] = Card_pro[i] - (Card_pro.Count - 1 - i) * 2;
                }
            }
        }
        else
        {
            int i_rand = UnityEngine.Random.Range(0, 40 * cards.Count);
            for (int i = 0; i < Card_pro.Count; i++)
            {
                if (i <= Card_pro.Count - 1)
                {
                    if (i == 0 && i_rand <= Card_pro[i])
                    {
                        returnbacknum = cards[i];
                        for (int j = 0; j < Card_pro.Count; j++)
                        {
                            if (j < num)
                            {
                                Card_pro[j] = Card_pro[j] + (j + 1) * 2;
                            }
                            else if (j == num)
                            {
                                Card_pro[j] = Card_pro[j] - (Card_pro.Count - 1 - j) * 2;
                            }
                            else if (j > num && j != Card_pro.Count - 1)
                            {
                                Card_pro[j] = Card_pro[j] - (Card_pro.Count - 1 - j) * 2;
                            }
                        }
                        break;
                    }
                    else if (i_rand >= Card_pro[i] && i_rand < Card_pro[i + 1])
                    {
                        Debug.Log("mid :" + cards.Count + " ---- " + i);
                        returnbacknum = cards[i + 1];
                        num = i + 1;
                        for (int j = 0; j < Card_pro.Count; j++)
                        {
                            if (j < num)
                            {
                                Card_pro[j] = Card_pro[j] + (j + 1) * 2;
                            }
                            else if (j == num)
                            {
                                Card_pro[j] = Card_pro[j] - (Card_pro.Count - 1 - j) * 2;
                            }
                            else if (j > num && j != Card_pro.Count - 1)
                            {
                                Card_pro[j] = Card_pro[j] - (Card_pro.Count - 1 - j) * 2;
                            }
                        }
                        break;
                    }
                }
                else
                {
                    returnbacknum = cards[cards.Count - 1];
                    for (int j = 0; j < Card_pro.Count; j++)
                    {
                        if (j < num)
                        {
                            Card_pro[j] = Card_pro[j] + (j + 1) * 2;
                        }
                        else if (j == num)
                        {
                            Card_pro[j] = Card_pro[j] - (Card_pro.Count - 1 - j) * 2;
                        }
                        else if (j > num && j != Card_pro.Count - 1)
                        {
                            Card_pro[j] = Card_pro[j] - (Card_pro.Count - 1 - j) * 2;
                        }
                    }
                }
            }

        }
        return returnbacknum;

    }
    /// <summary>
    /// 5线模式下   当开启坑人功能后   该扔出什么样的牌   坑人
    /// 不扔最小的牌
    /// </summary>
    public static int FiveLineOutCardDeal()
    {
        int re = -1;
        // Stays 100 unless the table is in five-line mode and EachLineLastCard has entries, in
        // which case it becomes their minimum.
        int findmin = 100;
        if (Table.Instance().NowGameMode == GameMode.FiveLine)
        {
            if (EachLineLastCard.Count != 0)
            {
                for (int i = 0; i < EachLineLastCard.Count; i++)
                {
                    //找到底线中最小牌的数值
                    findmin = Math.Min(EachLineLastCard[i], findmin);
                }
            }
        }

        int num = -1;
        for (int i = 0; i < Card_num.Count; i++)
        {
            num = Math.Min(Card_num[i], findmin);
        }
        notoutcard = num;
        re = num;
        return re;
    }

    /// <summary>
    /// 用来添加去除广告（现在帮他改成弹出一次评价面板和几次去除广告之后   弹一次去除广告面板）
    /// </summary>
    public static void LeveUpCloseOutAD_PJ()
    {
        Debug.Log(GameSave.Instance().TodayDisplayRateCount + " ----- " + GameDefind.OutIrateCount);
        // Once today's prompt count reaches GameDefind.OutIrateCount, each call shows an
        // interstitial with one chance in three, since Random.Range(0, 3) on ints returns 0, 1 or
        // 2. Below that count, the rating prompt is shown instead.
        if (GameSave.Instance().TodayDisplayRateCount >= GameDefind.OutIrateCount)
        {
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                SDKTool.ShowInterstitial();
            }
        }
        else
        {
            Debug.Log("-----------------------");
            ShowPJ();
        }
    }
    /// <summary>
    /// 弹出一个评价界面
    /// </summary>
    public static void ShowPJ()
    {
        // The count rises when the prompt is requested, not when it is answered; PJSuccessCallBack
        // is handed to SDKTool.Rate as its callback.
        SDKTool.Rate(GameDefind.RateTitle, GameDefind.RateContent,GameDefind.RateSuccess , GameDefind.RateFail,GameDefind.PJSuccess, PJSuccessCallBack);
        GameSave.Instance().TodayDisplayRateCount++;
    }

    public static void PJSuccessCallBack(bool is_not)
    {
        // On true, raises GetDropCardCount on the UI_Game component of the object named UI_Game,
        // looked up by name at call time.
        if (is_not)
        {
            GameObject.Find("UI_Game").GetComponent<Transform>().GetComponent<UI_Game>().GetDropCardCount++;
        }
    }
    /// <summary>
    /// 判断并返回 当前拖拽的牌是不是 万能牌
    /// </summary>
    /// <param name="c1">目标牌</param>
    /// <param name="c2">拖拽牌</param>
    /// <returns></returns>
    public static int Is_haveTools(Transform c1, Transform c2)
    {
        // The dragged card's tools value wins when it is 1; otherwise the target's value is used,
        // and a target value of -1 falls back to the dragged card's. Target 0 with dragged 1 gives
        // 1, target -1 with dragged 0 gives 0, and target 0 with dragged -1 gives 0.
        int _tools = -1;
        _tools = c1.GetComponent<CardUI>().tools;
        if (c2.GetComponent<CardUI>().tools == 1)
        {
            _tools = c2.GetComponent<CardUI>().tools;
        }
        if (_tools == -1)
        {
            _tools = c2.GetComponent<CardUI>().tools;
        }
        return _tools;
    }

    /// <summary>
    /// 当前拖拽的牌值是不是等于0  等于返回true
    /// </summary>
    public static bool IS_WanNengPai(Transform Card)
    {
        // True only when tools is exactly 0; -1, 1 or any other value gives false.
        if (Card.GetComponent<CardUI>().tools == 0)
        { return true; }
        else
        { return false; }

    }

    /// <summary>
    /// 获取升级所需经验
    /// </summary>
    public static int Get_LeveUpNeedExperience()
    {
        int leveupexperience = 0;
        int _level = GameSave.Instance().GetLevel;

        // Level 3 with multiplier 2 needs 2 × 5000 × 3 = 30000; each GameSave property read here
        // goes to PlayerPrefs.
        leveupexperience = GameSave.Instance().GetMuilple * (5000 * _level);
        return leveupexperience;
    }


    /// <summary>
    /// 清除本地保存
    /// </summary>
    public static void CleanLocaSave()
    {
        // Builds GameInf.MAXLine empty columns and saves them under the current mode's key, so a
        // later GetSave for that mode yields that many empty lists.
        List<List<int>> list = new List<List<int>>();
        for (int i = 0; i < GameInf.MAXLine; i++)
        {
            List<int> mylist = new List<int>();
            list.Add(mylist);
        }
        GameSave.Instance().SetSave(list, Table.Instance().NowGameMode);
    }
    /// <summary>
    /// 判断是不是可以生成道具牌
    /// </summary>
    public static bool Is_CreateProCard(Transform SetCards)
    {
        // Starts at child 2, so children 0 and 1 of SetCards are not checked; every checked line
        // needs more than two children under its Cards object, or no item card is made.
        for (int i = 2; i < GameInf.MAXLine; i++)
        {
            if (SetCards.GetChild(i).Find("Cards").childCount <= 2)//当前是到达需要的
            {
                return false;
            }
        }

        //如果大于第几级经验需求
        if (GameSave.Instance().GetLevel <= 1)
        {
            return false;
        }
        //如果当前已经存在道具牌
        if (is_haveProCard)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 数值取整,设置显示
    /// </summary>
    public static string HuanSuan(int num)
    {
        // Below 10000 the number is shown as is. Up to 999999 it is divided by 1000, and from
        // 1000000 up by a million, with two decimals: 25000 gives "25.00 K" and 2500000 gives
        // "2.50 M". Negative numbers take the first branch. The f2 format uses the current
        // culture's decimal separator.
        string a = string.Empty;
        if (num < 10000)
        {
            return num + "";
        }
        else if (num >= 10000 && num < 1000000)
        {
            a = (num / 1000f).ToString("f2") + " K";
            return a;
        }
        else if (num >= 1000000)
        {
            a = (num / 1000000f).ToString("f2") + " M";
            return a;
        }
        return a;
    }
   
    /// <summary>
    /// 是否可以放入该列
    /// </summary>
    /// <param name="touming">被射线检测点亮的透明牌物体</param>
    public static bool Is_CanSet(Transform touming)
    {
        //被左键点击的牌集合
        Transform _trans = touming.parent.Find("Cards");
        //被左键点击的牌集合最后一张牌
        Transform _trans2 = _trans.GetChild(_trans.childCount - 1);

        //预防合牌中情况的发生
        if (_trans.childCount > 2)
        {
            Transform _tans3 = _trans.GetChild(_trans.childCount - 2);
            // When the column holds more than two children and a card is being moved, both the
            // moved card and the column's last child receive HeBinCard_ReadyEvent with the same
            // pair, before any placement rule is checked.
            if (MoveCard != null)
            {
                if (MoveCard != null && _trans2 != null)
                {
                    MoveCard.GetComponent<CardUI>().HeBinCard_ReadyEvent(MoveCard, _trans2);
                }
                if (MoveCard != null && _trans2 != null)
                {
                    _trans2.GetComponent<CardUI>().HeBinCard_ReadyEvent(MoveCard, _trans2);
                }
            }
        }

        //获取当前负责的牌组是否处于合拼状态
        bool is_hebin = _trans.GetComponentInParent<LineManager>().is_hepaiing;
        // A column whose LineManager reports is_hepaiing refuses every card.
        if (is_hebin)
        {
            return false;
        }
        //当前牌列大于界定边界值
        if (_trans.childCount >= GameInf.MAXCardInLine + 1)
        {
            //点击的目标牌能否与最后一张牌值相同
            if (MoveCard.GetComponent<CardUI>().card.Num == _trans2.GetComponent<CardUI>().card.Num)
            {
                // In a column with at least MAXCardInLine + 1 children, a moved card whose Num
                // equals the last child's Num is accepted.
                return true;
            }
            else//当前牌如果是功能牌
            {
                // Otherwise a column at that size accepts only a card whose GetPropNum is 0, and
                // any other prop value is refused.
                if (MoveCard.GetComponent<CardUI>().card.GetPropNum == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        else//当前牌列小于界定边界值   或者是空牌
        {
            //需要合牌，且最后一张为道具牌&&当前点击的牌不能为功能牌
            if (MoveCard != null && MoveCard.GetComponent<CardUI>().card.GetPropNum != -1 && _trans.childCount == 1)
            {
                // Below that size, the only refusal is a moved card whose GetPropNum is not -1
                // dropped onto a column with exactly one child; everything else is accepted.
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 生成道具牌
    /// </summary>
    /// <param name="newcardsline"></param>
    public static void GiveProCard(Transform newcardsline)
    {
        // Converts the last child of the given transform, which must carry a CardUI component.
        newcardsline.GetChild(newcardsline.childCount - 1).transform.GetComponent<CardUI>().ChangeToProCard();
    }
    #endregion

}
