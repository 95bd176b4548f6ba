using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// 牌: shows its Card, moves through its states, merges onto the card below and plays its tweens.
/// </summary>
public class CardUI : MonoBehaviour
{
    public Card card = new Card();
    /// <summary>
    /// 道具: -1 普通牌, 0 万能牌, 1 炸弹, 2 撤销 (GameInf.ToolsNum)
    /// </summary>
    public int tools = -1;
    private CardState mState;
    private IInterfaceCard proCard;

    void Awake()
    {
        card.CardChangCalback = ShowNum;
        //新牌区发出的牌从左边进入
        if (transform.parent.GetComponent<NewCardLineManager>() != null)
        {
            name = CardManager.instance.GetName();
            card.Num = CardManager.instance.GetAppearNum();
            transform.SetSiblingIndex(1);
            GetComponentInParent<UI_Game>().CreatProCard();
        }
    }

    private void ShowNum()
    {
        transform.Find("Text").GetComponent<TextMeshProUGUI>().text = card.Num.ToString();
        GetComponent<Image>().color = GameInf.num_color[card.Num];
    }

    /// <summary>
    /// New waits in the row, MoveAble is the only card that drags, Idle lies in a column, Delete destroys it.
    /// </summary>
    public CardState MState
    {
        get { return mState; }
        set
        {
            mState = value;
            GetComponent<ReEventTrigger>().enabled = value == CardState.MoveAble;
            if (value == CardState.Delete)
            {
                if (tools != -1)
                    PokesTool.is_haveProCard = false;
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// 变成道具牌, the first of each kind opens its tutorial once.
    /// </summary>
    public void ChangeToProCard()
    {
        int kind = UnityEngine.Random.Range(0, GameInf.ToolsNum.Count + 1);
        tools = kind == 0 ? 0 : GameInf.ToolsNum[kind - 1];
        card.GetPropNum = tools;
        transform.Find("Text").gameObject.SetActive(false);
        GameSave save = GameSave.Instance();
        bool first;
        string tutorial;
        if (tools == 0)
        {
            proCard = new Card_WNP();
            first = save.GetIs_FirstWNP == 0;
            save.GetIs_FirstWNP = 1;
            tutorial = "UI_WNP";
            transform.Find("WNP").gameObject.SetActive(true);
        }
        else if (tools == 1)
        {
            proCard = new Card_ZD();
            first = save.GetIs_FirstZD == 0;
            save.GetIs_FirstZD = 1;
            tutorial = "UI_Zd_";
            transform.Find("ZD").gameObject.SetActive(true);
        }
        else
        {
            proCard = new Card_CX();
            first = save.GetIs_FirstCX == 0;
            save.GetIs_FirstCX = 1;
            tutorial = "UI_CX_";
            transform.Find("CX").gameObject.SetActive(true);
        }
        if (first)
            UIMgr.Instance().GetUI(tutorial, true);
    }

    public void ChangeFatherTran(Transform cards)
    {
        cards.GetComponent<Group>().Add(transform);
    }

    public bool Can_HePai(Transform below)
    {
        return card.Num == below.GetComponent<CardUI>().card.Num || PokesTool.Is_haveTools(below, transform) != -1;
    }

    /// <summary>
    /// 合牌: slides onto the card below, which doubles; the column then looks for the next link.
    /// A bomb clears the column, an undo card is used up.
    /// </summary>
    public void MovUp(Transform below)
    {
        LineManager line = GetComponentInParent<LineManager>();
        UI_Game ui = GetComponentInParent<UI_Game>();
        CardUI low = below.GetComponent<CardUI>();
        line.is_hepaiing = true;
        if (proCard != null)
            proCard.HePaiZhiQian(transform, below);
        if (proCard is IInterfaceZD)
        {
            proCard.HePaiOver(transform);
            return;
        }
        Tween(TweenObjType.Position, transform.position, below.position, delegate
        {
            if (proCard != null)
                proCard.HePaiOver(transform);
            transform.SetParent(null);
            Destroy(gameObject);
            if (proCard is IInterfaceCX)
            {
                line.Begin_Hepai();
                return;
            }
            low.card.Num *= 2;
            int mup = line.GetContine_Destory;
            ui.GetNow_Sorce += low.card.Num * mup;
            line.GetContine_Destory++;
            if (low.card.Num >= GameInf.Maxnum)
                line.DestoryLine();
            else
                line.Begin_Hepai();
            ShowMup(line.transform, mup);
        });
    }

    /// <summary>
    /// 连消倍数 xN under the column, gone after a second or at the column's next merge.
    /// </summary>
    private void ShowMup(Transform line, int mup)
    {
        GameObject go = new GameObject("newMup");
        go.transform.SetParent(line, false);
        go.transform.position = line.position + Vector3.down * (line.GetComponent<RectTransform>().rect.height / 2);
        TextMeshProUGUI text = go.AddComponent<TextMeshProUGUI>();
        text.text = "x" + mup;
        text.color = GameInf.X123_Mup[Mathf.Min(mup, GameInf.X123_Mup.Count)];
        go.AddComponent<EffectTimeTrigger>();
    }

    /// <summary>
    /// 旋转消失, then the column clears its next card.
    /// </summary>
    public void Rotate_DestoryMyself()
    {
        LineManager line = GetComponentInParent<LineManager>();
        Tween(TweenObjType.Rotation, transform.eulerAngles, transform.eulerAngles + new Vector3(0, 0, 180), delegate
        {
            transform.SetParent(null);
            Destroy(gameObject);
            line.DestoryLine();
        });
    }

    /// <summary>
    /// 落下没有合牌时的弹跳
    /// </summary>
    public void CardHighSmall()
    {
        Tween(TweenObjType.Scale, new Vector3(1.2f, 1.2f, 1), Vector3.one, null);
    }

    /// <summary>
    /// 能合牌时两张牌都显示紫框
    /// </summary>
    public void HeBinCard_ReadyEvent(Transform moving, Transform last)
    {
        if (moving.GetComponent<CardUI>().Can_HePai(last))
        {
            transform.Find("Kuang_Bai").gameObject.SetActive(false);
            transform.Find("Kuang_Zi").gameObject.SetActive(true);
        }
    }

    private void Tween(TweenObjType type, Vector3 from, Vector3 to, Action finished)
    {
        BasicTween tween = null;
        foreach (BasicTween item in GetComponents<BasicTween>())
        {
            if (item.objType == type)
                tween = item;
        }
        if (tween == null)
        {
            tween = gameObject.AddComponent<BasicTween>();
            tween.objType = type;
            tween.tweenType = TweenType.Once;
            tween.curve = AnimationCurve.Linear(0, 0, 1, 1);
            tween.timeLength = 0.2f;
        }
        tween.OnFinshed = finished;
        tween.ChangeScale(from, to);
    }
}
