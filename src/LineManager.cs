/*
 * Manages one board column: a "Cards" child, whose first child is the BG background with the
 * stacked cards after it, plus a "TouMing" marker. Begin_Hepai compares the top two cards. When
 * CardUI.Can_HePai allows a merge, the top card moves onto the one below; otherwise the combo
 * counters are reset and UI_Game checks for game over. DestoryLine plays an effect, removes the
 * top card and moves the TouMing marker down one card spacing. CalculateSize fits the background
 * size and card spacing to the parent height, and the two ChangePaiKuang methods swap border
 * images while PokesTool.MoveCard is set.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class LineManager : MonoBehaviour
{
    /// <summary>
    /// 判断是否能够打开合牌音乐
    /// </summary>
    public bool is_havedhepai = false;
    public bool is_hepaiing = false;        //锁定是否能够合牌
    public Sprite[] PaiKuang;
    /// <summary>
    /// Merge counter, reset to 1 in Start and whenever a merge chain ends.
    /// </summary>
    int Contine_Destory;            //累加合牌数
    public Vector3 TouMingKuangLoc;
    public Transform zuihou_card;
    public Transform daoshuDiEr_card;

    bool is_firstBFEfect;


    /// <summary>
    /// 获取并设置合牌数
    /// </summary>
    public int GetContine_Destory
    {
        get { return Contine_Destory; }
        set
        {
            if (Contine_Destory != value)
            {
                Contine_Destory = value;
            }
        }
    }

    /// <summary>
    /// 是否能够合牌(子物体是否拥有相等两张牌)
    /// </summary>
    /// <returns></returns>
    public bool CanHeCard()
    {
        Transform card_parent = transform.Find("Cards").GetComponent<Transform>();
        // Three children means the background plus at least two cards. The top two count as equal
        // when their label texts match, so "8" on "8" gives true.
        if (card_parent.childCount >= 3)
        {
            if (card_parent.GetChild(card_parent.childCount - 1).Find("Text").GetComponent<TextMeshProUGUI>().text == card_parent.GetChild(card_parent.childCount - 2).Find("Text").GetComponent<TextMeshProUGUI>().text)
            {
                return true;
            }
        }
        return false;

    }

    void Start()
    {
        //设置最后一张的牌能够合牌   
        is_firstBFEfect = true;
        is_havedhepai = false;
        is_hepaiing = false;
        Contine_Destory = 1;
        TouMingKuangLoc = transform.Find("TouMing").position;
    }
    void Update()
    {
    }
    public void Awake()
    {
        transform.Find("Cards").GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// 开始合牌后的处理
    /// </summary>
    public void Begin_Hepai()
    {
        //首先处理上一层的牌最后一张
        transform.GetComponentInParent<TopLineManager>().DealWithEachLineLastOneCard();
        //检测是否还有需要强制删除的牌
        Force_DestoryMupX123();
        //进行正式合牌工作
        Transform Cards = transform.Find("Cards");
        // The top two children are cached only when Cards has at least two children; otherwise the
        // fields keep whatever they held before.
        if (Cards.childCount >= 2)
        {
            zuihou_card = Cards.GetChild(Cards.childCount - 1);
            daoshuDiEr_card = Cards.GetChild(Cards.childCount - 2);
        }
        // Any exception inside, for example from an unset card field or a child without CardUI, is
        // caught and ends the attempt with no reset.
        try
        {
            // When the second child from the top is BG, the column holds a single card, so no
            // merge is tried.
            if (zuihou_card.name != "BG" && daoshuDiEr_card.name != "BG")
            {
                //合批成功
                if (zuihou_card.GetComponent<CardUI>().Can_HePai(daoshuDiEr_card))
                {
                    zuihou_card.GetComponent<CardUI>().MovUp(daoshuDiEr_card);
                }
                else
                {
                    // The top card's CardHighSmall runs only when no merge chain was in progress.
                    // Then the chain ends: both combo counters are reset and the game-over check
                    // runs.
                    if (!is_hepaiing)
                        zuihou_card.GetComponent<CardUI>().CardHighSmall();
                    is_hepaiing = false;
                    Contine_Destory = 1;
                    PokesTool.ContineDestory = 0;
                    GetComponentInParent<UI_Game>().PanDuan_IsGameOver();

                }
            }
            else
            {
                // A column with one card ends the chain the same way, while a column with only the
                // background does nothing.
                if (Cards.childCount >= 2)
                {
                    if (!is_hepaiing)
                        zuihou_card.GetComponent<CardUI>().CardHighSmall();
                    is_hepaiing = false;
                    Contine_Destory = 1;
                    PokesTool.ContineDestory = 0;
                    GetComponentInParent<UI_Game>().PanDuan_IsGameOver();
                }
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// 有可以消除的牌进入后改变牌框颜色
    /// </summary>
    /// <param name="card"></param>
    public void ChangePaiKuang_Enter(Transform card)
    {
        // Border changes apply only while PokesTool.MoveCard is set; the background shows
        // Kuang_Hei and a card shows Kuang_Zi.
        if (PokesTool.MoveCard != null)
        {
            if (card.name == "BG")
            {
                card.Find("Kuang_Bai").GetComponent<Transform>().gameObject.SetActive(false);
                card.Find("Kuang_Hei").GetComponent<Transform>().gameObject.SetActive(true);
            }
            else
            {
                card.Find("Kuang_Bai").GetComponent<Transform>().gameObject.SetActive(false);
                card.Find("Kuang_Zi").GetComponent<Transform>().gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 销毁合牌
    /// </summary>
    public void DestoryLine()
    {
        Transform Cards = transform.Find("Cards");
        // With at least one card, the effect is spawned at the top card before that card starts
        // removing itself, and the TouMing marker drops by one Group spacing to follow the shorter
        // stack. With only the background, the merge chain simply ends.
        if (Cards.childCount > 1)
        {
            //授予合牌中的最后一张一个判断消除的牌，保证叠合后任然可以消除
            VideoEffect(Cards);
            Transform card = Cards.GetChild(Cards.childCount - 1);
            card.GetComponent<CardUI>().Rotate_DestoryMyself();
            Transform TouMingKuang = transform.Find("TouMing");
            //销毁后判断可以合牌下移
            TouMingKuang.position -= new Vector3(0, transform.GetComponentInChildren<Group>().space, 0);
        }
        else
            is_hepaiing = false;
        PokesTool.is_haveProCard = false;
    }
    /// <summary>
    /// 合牌特效
    /// </summary>
    /// <param name="cards">每列合牌集合的地方</param>
    public void VideoEffect(Transform cards)
    {
        // Only the first effect after Start uses Effect_Bomb01; every later one uses
        // Effect_CardDestroy.
        if (is_firstBFEfect)
        {
            //第一次播放爆炸效果
            GameObject card_effect1 = Resources.Load<GameObject>("Effect/Effect_Bomb01");
            GameObject go1 = Instantiate(card_effect1, transform);
            go1.transform.position = cards.GetChild(cards.childCount - 1).position;
            go1.gameObject.SetActive(true);
            is_firstBFEfect = false;
        }
        else
        {
            GameObject card_effect2 = Resources.Load<GameObject>("Effect/Effect_CardDestroy");
            GameObject go2 = Instantiate(card_effect2, transform);
            go2.transform.position = cards.GetChild(cards.childCount - 1).position;
            go2.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// 强制消除拥有newMup标记的
    /// </summary>
    public void Force_DestoryMupX123()
    {
        List<Transform> card = new List<Transform>();
        // Scans direct children of the column, not of Cards, and destroys them after the scan so
        // the loop runs over a fixed list.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "newMup")
            {
                card.Add(transform.GetChild(i));
            }
        }
        for (int i = 0; i < card.Count; i++)
        {
            Destroy(card[i].gameObject);
        }
    }

    /// <summary>
    /// 离开时
    /// </summary>
    /// <param name="card"></param>
    public void ChangePaiKuang_Exit(Transform card)
    {
        // Shows Kuang_Bai and hides Kuang_Hei and Kuang_Zi, for both the background and a card.
        if (PokesTool.MoveCard != null)
        {
            if (card.name == "BG")
            {
                card.Find("Kuang_Bai").GetComponent<Transform>().gameObject.SetActive(true);
                card.Find("Kuang_Hei").GetComponent<Transform>().gameObject.SetActive(false);
                card.Find("Kuang_Zi").GetComponent<Transform>().gameObject.SetActive(false);
            }
            else
            {
                card.Find("Kuang_Bai").GetComponent<Transform>().gameObject.SetActive(true);
                card.Find("Kuang_Hei").GetComponent<Transform>().gameObject.SetActive(false);
                card.Find("Kuang_Zi").GetComponent<Transform>().gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 计算自身以及底下背景适应父节点大小
    /// </summary>
    public void CalculateSize()
    {
        // factor_1 ties the sizes as width = 0.704 × height, and the card step is 0.33 × height.
        float factor_1 = 0.704f;
        //背景z轴大小
        float bgsize_z;
        //背景x轴大小
        float bgsize_x;
        //牌的密度，yz间距
        float cardupdis;
        //当前Line
        Transform linefater = transform.parent;
        //背景x轴大小
        bgsize_x = linefater.GetComponent<RectTransform>().rect.width / GameInf.MAXLine * 0.9f;
        //先用行数最少情况得出来的背景z轴大小
        bgsize_z = bgsize_x / factor_1;
        //每列间距
        cardupdis = bgsize_z * 0.33f;
        //根据背景z轴计算得出来的Line大小
        float line_rect = bgsize_z + cardupdis * (GameInf.MAXCardInLine - 1);
        Transform FX = transform.GetComponentInParent<TopLineManager>().transform.Find("xuxian");
        // The usable height is the parent's height minus the xuxian strip. Example with parent
        // width 1000, MAXLine 5 and MAXCardInLine 8: width is 180, height about 255.7 and step
        // about 84.4, so a full column needs about 846.5. With 1000 available, the step widens to
        // (1000 − 255.7) / 7 ≈ 106.3 and the card size stays. With 700 available, height becomes
        // 700 / 3.31 ≈ 211.5, width ≈ 148.9 and step ≈ 69.8, which exactly fill 700.
        float linespaceReal = linefater.GetComponent<RectTransform>().rect.height - FX.GetComponent<RectTransform>().rect.height;
        //计算出根据牌数最大得到的可能情况的长度，长度小于根据高度计算得出的长度则继续扩大牌的大小，如果相反则减小
        if (linespaceReal > line_rect)
        {
            //对children中的对象间距扩大
            cardupdis = (linespaceReal - bgsize_z) / (GameInf.MAXCardInLine - 1f);
        }
        else if (linespaceReal < line_rect)
        {
            bgsize_z = linespaceReal / ((GameInf.MAXCardInLine - 1f) * 0.33f + 1f);
            bgsize_x = bgsize_z * factor_1;
            cardupdis = bgsize_z * 0.33f;
        }

        // The background size, the Group spacing and the column's own size (background width by
        // full usable height) are applied together.
        transform.Find("Cards/BG").transform.GetComponent<RectTransform>().sizeDelta = new Vector2(bgsize_x, bgsize_z);
        GetComponentInChildren<Group>().space = cardupdis;
        GetComponent<RectTransform>().sizeDelta = new Vector2(bgsize_x, linespaceReal);
    }
}
