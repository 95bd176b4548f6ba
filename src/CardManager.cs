/*
 * Picks the value of the next card by a weighted random draw over Card_num, and can leave one
 * value out of the draw while the player's elapsed time is inside the window set by GameDefind.
 * GetAppearNum asks Is_OpenKenRen whether that window is open. Is_OpenKenRen then calls
 * FiveLineOutCardDeal, which fills notoutcard, and GetAppearNum removes that value before drawing.
 * Card_pro and returnbacknum carry the thresholds and the last result from call to call, so each
 * draw shapes the next.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class CardManager : MonoBehaviour
{
    #region 变量
    /// <summary>
    /// Set in Awake, so it is null until this component has woken, and it points to whichever
    /// instance woke last.
    /// </summary>
    public static CardManager instance;
    public float PlayerTime;//玩家玩游戏的时间
    public List<int> Card_num = new List<int>() { 2, 4, 8, 16, 32, 64};
    public List<int> EachLineLastCard = new List<int>();//每条线底部最小牌的集合
    /// <summary>
    /// -1 means there is no value to exclude; GetAppearNum removes the stored value from its draw
    /// list only while Is_OpenKenRen returns true.
    /// </summary>
    public int notoutcard = -1;//坑人牌值存储
    public Vector3 lastcard_loc;//牌物体的最后一次移动的位置

    /// <summary>
    /// The value returned by the last GetAppearNum call; -1 makes the next call rebuild Card_pro
    /// from scratch.
    /// </summary>
    private int returnbacknum = -1;//随机变量
    /// <summary>
    /// Ascending cumulative thresholds, one per drawable value: value 0 owns rolls from 0 through
    /// entry 0, and value k owns rolls from entry k-1 up to, but not including, entry k.
    /// </summary>
    public List<int> Card_pro = new List<int>();

    #endregion
    #region Unity回调

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    #endregion
    #region 自定义方法
    /// <summary>
    /// 去概率
    /// </summary>
    public int GetAppearNum()
    {
    
        List<int> cards = new List<int>();
        foreach (var item in Card_num)
        {
            cards.Add(item);
        }
        //如果处于5条线 坑人模式，会把 notoutcard 参数用来判断是否坑人，当 notoutcard 不为 -1 时开始不重复坑
        if (Is_OpenKenRen()) {
            Debug.Log("进入坑人模式   ：   " + notoutcard);
            if (notoutcard != -1) {
                cards.Remove(notoutcard);
            }
        }
        //判断概率是否错误
        // A draw list that lost or regained the excluded card needs new weights too.
        if (Card_pro.Count != cards.Count)
        {
            returnbacknum = -1;
        }
        // Any pair out of ascending order would break the range lookup below, so it also forces a
        // rebuild.
        for (int i = 0; i < Card_pro.Count; i++)
        {
            if (i <= Card_pro.Count - 2 && Card_pro[i] >= Card_pro[i + 1])
            {
                returnbacknum = -1;//牌必须从权重最小的开始
            }
        }

        //设置出来的牌
        int num = -1;
        // Rebuild path: with six values the thresholds start at 40, 80, 120, 160, 200, 240, and
        // the result is picked uniformly before the thresholds are shifted around its index.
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
            // Thresholds below the picked index rise by 2(i+1); the one at it and those above it,
            // except the last, fall by 2 per remaining slot. Picked index 2 of six gives 42, 84,
            // 114, 156, 198, 240: index 2's range narrows by 10, each other range widens by 2, and
            // the top stays at 40 times the count.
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
        else {
            // Draw path: a roll from 0 to 40 times the count minus one is matched against the
            // thresholds. With 42, 84, 114, 156, 198, 240, a roll of 100 misses index 0 and lands
            // in 84 to 114, returning index 2's value, 8.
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
                        // The match is one above the loop index, and num is set to it so the same
                        // reweighting as the rebuild path narrows that value's range.
                        returnbacknum = cards[i + 1];
                        num = i+1;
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
                else {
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
    int index;//名字命令的索引

    /// <summary>
    /// Returns "Card" plus a counter that starts at 0 and rises by one per call, so names run
    /// Card0, Card1 and so on for this instance.
    /// </summary>
    public string GetName()
    {
        string s = string.Empty;
        s = "Card" + index;
        index++;
        return s;
    }
    /// <summary>
    /// 5线模式下   当开启坑人功能后   该扔出什么样的牌   坑人
    /// 不扔最小的牌
    /// </summary>
    public int FiveLineOutCardDeal()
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
        for (int i = 0; i < Card_num.Count; i++) {
            num = Math.Min(Card_num[i], findmin);
        }
        notoutcard = num;
        re = num;
        return re;
    }

    /// <summary>
    /// 决定坑人操作
    /// </summary>
    public bool Is_OpenKenRen()
    {
        // Whole minutes of PlayerTime, truncated, so 185 gives 3. Up to NormalGameTime the method
        // returns false. For the next DifficultGameTime minutes it calls FiveLineOutCardDeal and
        // returns true. Past that, PlayerTime returns to 0 and the cycle starts over.
        int gametime = (int)(PlayerTime / 60);
        //不开坑
        if (gametime <= GameDefind.NormalGameTime)//普通模式分钟数
        {
            return false;
        }
        else if (gametime > GameDefind.NormalGameTime && gametime <= GameDefind.NormalGameTime + GameDefind.DifficultGameTime)//自定义分 开启普通坑人模式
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
    #endregion
}
