using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// 游戏界面: lays out the columns of the mode, restores its save, deals the new cards and keeps the score,
/// the level, the bin's drops and the undos.
/// </summary>
public class UI_Game : UIBase
{
    public static int LastSorce;//上一局结束时的分数
    public Vector2 CardSize;
    public Transform SetCards;//放牌区
    public Transform NewCards;//新牌区
    public ReEventTrigger_TranshCanUse TranshCan;//垃圾桶
    public Button CheXiao;//撤销按钮
    public Image CanotCX;//不能撤销
    public Button Home;
    public TextMeshProUGUI Sorce;
    public TextMeshProUGUI Best;
    public TextMeshProUGUI Level;
    public TextMeshProUGUI DropCount;
    public TextMeshProUGUI CheXiaoCount;
    private int nowSorce;
    private Action next;
    private Action back;

    void Awake()
    {
        CheXiao.onClick.AddListener(UseCheXiao);
        Home.onClick.AddListener(GoBack);
    }

    void Start()
    {
        bool five = Table.Instance().NowGameMode == GameMode.FiveLine;
        TopLineManager top = SetCards.GetComponent<TopLineManager>();
        top.Init();
        top.FitDifPhoneSize();
        top.CreatLine();
        List<List<int>> save = GameSave.Instance().GetSave(Table.Instance().NowGameMode);
        int column = 0;
        for (int i = 1; i < SetCards.childCount; i++)
        {
            Transform line = SetCards.GetChild(i);
            if (line.name == "xuxian")
                continue;
            line.GetComponent<LineManager>().CalculateSize();
            CardSize = line.Find("Cards/BG").GetComponent<RectTransform>().sizeDelta;
            if (column < save.Count)
            {
                foreach (int num in save[column])
                    CreatCard(line.Find("Cards"), num);
            }
            column++;
        }
        nowSorce = five ? GameSave.Instance().GetNowSorce_five : GameSave.Instance().GetNowSorce_four;
        PokesTool.CheXiaoUse.Clear();
        NewCards.GetComponent<NewCardLineManager>().CreatNewCard();
        ShowSorce();
        CheXiaoImageDeal(0);
        NoAdFillIn();
    }

    void Update()
    {
        //游戏时间，坑人出牌用
        CardManager.instance.PlayerTime += Time.deltaTime;
    }

    public void StateInit(Action next, Action back)
    {
        this.next = next;
        this.back = back;
    }

    public void GoNext()
    {
        next();
    }

    private void GoBack()
    {
        SetCards.GetComponent<TopLineManager>().SaveEveryLine();
        back();
    }

    /// <summary>
    /// 当前分数: each rise also adds experience and may level up; a new best is kept for the mode.
    /// </summary>
    public int GetNow_Sorce
    {
        get { return nowSorce; }
        set
        {
            GameSave save = GameSave.Instance();
            save.GetExperience += (value - nowSorce) * GameDefind.ExperienceMup;
            nowSorce = value;
            if (Table.Instance().NowGameMode == GameMode.FiveLine)
            {
                if (nowSorce > save.GetHighestSorce_five)
                    save.GetHighestSorce_five = nowSorce;
            }
            else if (nowSorce > save.GetHighestSorce_four)
            {
                save.GetHighestSorce_four = nowSorce;
            }
            int need = PokesTool.Get_LeveUpNeedExperience();
            if (save.GetExperience >= need)
            {
                save.GetExperience -= need;
                save.GetLevel++;
                PokesTool.LeveUpCloseOutAD_PJ();
            }
            ShowSorce();
        }
    }

    private void ShowSorce()
    {
        bool five = Table.Instance().NowGameMode == GameMode.FiveLine;
        int level = GameSave.Instance().GetLevel;
        Sorce.text = PokesTool.HuanSuan(nowSorce);
        Best.text = PokesTool.HuanSuan(five ? GameSave.Instance().GetHighestSorce_five : GameSave.Instance().GetHighestSorce_four);
        Level.text = level.ToString();
        Level.color = GameInf.leve[Mathf.Min(level, GameInf.leve.Count)];
    }

    /// <summary>
    /// 垃圾桶剩余次数
    /// </summary>
    public int HowMangDropLefte
    {
        get
        {
            if (Table.Instance().NowGameMode == GameMode.FiveLine)
                return GameSave.Instance().GetHowMangDropCount_5;
            return GameSave.Instance().GetHowMangDropCount_4;
        }
        set
        {
            if (Table.Instance().NowGameMode == GameMode.FiveLine)
                GameSave.Instance().GetHowMangDropCount_5 = value;
            else
                GameSave.Instance().GetHowMangDropCount_4 = value;
            DropCount.text = value.ToString();
        }
    }

    public int GetDropCardCount
    {
        get { return HowMangDropLefte; }
        set { HowMangDropLefte = value; }
    }

    /// <summary>
    /// There is no rewarded ad to refill the bin, so with no drops left it takes no more cards.
    /// </summary>
    public void NoAdFillIn()
    {
        DropCount.text = HowMangDropLefte.ToString();
        TranshCan.enabled = HowMangDropLefte > 0;
        PanDuan_IsGameOver();
    }

    /// <summary>
    /// 撤销剩余次数
    /// </summary>
    public int GetCheXiaoNum
    {
        get
        {
            if (Table.Instance().NowGameMode == GameMode.FiveLine)
                return GameSave.Instance().GetCXnum_5;
            return GameSave.Instance().GetCXnum_4;
        }
        set
        {
            if (Table.Instance().NowGameMode == GameMode.FiveLine)
                GameSave.Instance().GetCXnum_5 = value;
            else
                GameSave.Instance().GetCXnum_4 = value;
        }
    }

    /// <summary>
    /// 1: a prop card granted an undo; 2: a move was made while undos remain; 0: the board opened or an undo was
    /// spent. The button shows while an undo can be spent on the last move.
    /// </summary>
    public void CheXiaoImageDeal(int type)
    {
        bool can = GetCheXiaoNum > 0 && PokesTool.CheXiaoUse.Count > 0;
        CheXiao.gameObject.SetActive(can);
        CanotCX.gameObject.SetActive(!can);
        CheXiaoCount.text = GetCheXiaoNum.ToString();
    }

    /// <summary>
    /// 撤销: puts back the column and the new cards as ReEventTrigger kept them before the last drop.
    /// </summary>
    private void UseCheXiao()
    {
        if (GetCheXiaoNum <= 0 || PokesTool.CheXiaoUse.Count == 0)
            return;
        Transform line = SetCards.Find(PokesTool.CheXiaoUse[0]);
        Transform cards = line.Find("Cards");
        for (int i = cards.childCount - 1; i > 0; i--)
        {
            Transform card = cards.GetChild(i);
            card.SetParent(null);
            Destroy(card.gameObject);
        }
        for (int i = 1; i < PokesTool.CheXiaoUse.Count; i++)
            CreatCard(cards, int.Parse(PokesTool.CheXiaoUse[i]));
        for (int i = 1; i < NewCards.childCount && i <= PokesTool.chexiaoyongNewCards.Count; i++)
            NewCards.GetChild(i).GetComponent<CardUI>().card.Num = int.Parse(PokesTool.chexiaoyongNewCards[i - 1]);
        line.GetComponent<LineManager>().is_hepaiing = false;
        PokesTool.CheXiaoUse.Clear();
        GetCheXiaoNum--;
        CheXiaoImageDeal(0);
    }

    /// <summary>
    /// 在列中放一张牌(读档与撤销)
    /// </summary>
    private void CreatCard(Transform cards, int num)
    {
        GameObject templet = NewCards.GetComponent<NewCardLineManager>().cardTemplet;
        templet.GetComponent<RectTransform>().sizeDelta = CardSize;
        GameObject go = Instantiate(templet, cards);
        go.name = CardManager.instance.GetName();
        go.SetActive(true);
        CardUI cardUI = go.GetComponent<CardUI>();
        cardUI.card.Num = num;
        cardUI.MState = CardState.Idle;
        cardUI.ChangeFatherTran(cards);
    }

    /// <summary>
    /// 发新牌后: from level 2 a dealt card may turn the playable card into a prop.
    /// </summary>
    public void CreatProCard()
    {
        if (PokesTool.Is_CreateProCard(SetCards) && UnityEngine.Random.Range(0f, 1f) < GameDefind.DJApperaPro)
        {
            PokesTool.GiveProCard(NewCards);
            PokesTool.is_haveProCard = true;
        }
    }

    /// <summary>
    /// 判断游戏结束: every column full, the next playable card fits none and the bin has no drops left.
    /// </summary>
    public void PanDuan_IsGameOver()
    {
        if (HowMangDropLefte > 0)
            return;
        CardUI playable = null;
        for (int i = 1; i < NewCards.childCount; i++)
        {
            if (NewCards.GetChild(i).GetComponent<CardUI>().MState != CardState.Delete)
                playable = NewCards.GetChild(i).GetComponent<CardUI>();
        }
        for (int i = 1; i < SetCards.childCount; i++)
        {
            if (SetCards.GetChild(i).name == "xuxian")
                continue;
            Transform cards = SetCards.GetChild(i).Find("Cards");
            if (cards.childCount != GameInf.MAXCardInLine + 1)
                return;
            if (playable.card.Num == cards.GetChild(cards.childCount - 1).GetComponent<CardUI>().card.Num || playable.card.GetPropNum == 0)
                return;
        }
        LastSorce = nowSorce;
        nowSorce = 0;
        PokesTool.CleanLocaSave();
        if (Table.Instance().NowGameMode == GameMode.FiveLine)
            GameSave.Instance().GetNowSorce_five = 0;
        else
            GameSave.Instance().GetNowSorce_four = 0;
        GoNext();
    }
}
