/*
 * Owns the board's columns. Loops skip child 0 and the "xuxian" child, leaving the LineManager
 * columns. CreatLine clones the Line template once per GameInf.MAXLine and spreads the copies
 * evenly across its width. Other methods walk the columns to reset top-card borders, record each
 * top card's value for CardManager, and save every column's card values and the score through
 * GameSave on quit. They also check for game over and for an empty board.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TopLineManager : MonoBehaviour
{
    public static TopLineManager instance;
    public Vector2 size;
    public GameObject Line;
    int index = 0;
    private void Awake()
    {
        instance = this;
    }

    public void Init()
    {
        index = 0;
    }

    /// <summary>
    /// 获取Line中的每个最后一张牌，并更换无关line中的等框样式
    /// </summary>
    public void ChangeEachLineLatKuang()
    {
        // Resets the top card's border in each column that holds more than the background.
        for (int i = 0; i < transform.childCount; ++i)
        {
            if (transform.GetChild(i).name != "xuxian" && transform.GetChild(i).name != " Set1")
            {
                Transform child_card = transform.GetChild(i).Find("Cards");
                if (child_card.childCount > 1)
                {
                    Transform card = child_card.GetChild(child_card.childCount - 1);
                    transform.GetChild(i).GetComponent<LineManager>().ChangePaiKuang_Exit(card);
                }
            }
        }
    }

    /// <summary>
    /// 根据设置的个数自动创建line
    /// </summary>
    public void CreatLine()
    {
        if (GameInf.MAXLine == 5)
        {
            size = GetComponentInParent<UI_Game>().CardSize;
        }

        //每个line的间隔
        float lineleg = GetComponent<RectTransform>().rect.size.x * (1f / GameInf.MAXLine - 1) / 2;

        Vector3 v = transform.position;

        float lineLegDif = GetComponent<RectTransform>().rect.size.x / GameInf.MAXLine;
        // The template's width is set before cloning, so every copy gets one column slot times
        // GameInf.Card_Size.
        Line.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(lineLegDif*GameInf.Card_Size, Line.transform.GetComponent<RectTransform>().sizeDelta.y);
        for (int i = 0; i < GameInf.MAXLine; ++i)
        {
            GameObject line = GameObject.Instantiate(Line, transform);
            line.GetComponent<LineManager>().is_hepaiing = false;
            line.SetActive(true);
            // index is not reset here, so names keep counting across calls until Init sets it back
            // to 0.
            line.name = "Line" + index;
            index++;
            line.transform.position = transform.position + Vector3.right * (lineleg + lineLegDif * i);

        }
        // The template is hidden after cloning; the copies were activated one by one.
        Line.SetActive(false);
    }

    private void Start()
    {
        XuXianPos();
    }

    /// <summary>
    /// 适应屏幕大小
    /// </summary>
    public void FitDifPhoneSize()
    {
        if (GameInf.MAXLine == 4)
        {
            // Only the template is changed, so the setting affects columns created later by
            // CreatLine.
            Line.transform.Find("Cards/BG").GetComponent<AspectRatioFitter>().enabled = false;
        }
        else
        {
            Line.transform.Find("Cards/BG").GetComponent<AspectRatioFitter>().enabled = true;
        }
    }

    /// <summary>
    /// 将每一层牌保续处理(用于回退)
    /// </summary>
    public void DealWithEachLineLastOneCard()
    {
        CardManager.instance.EachLineLastCard.Clear();
        for (int i = 1; i < transform.childCount; ++i)
        {
            if (transform.GetChild(i).name != "xuxian")
            {
                //获取当前childcards转状体
                Transform cards = transform.GetChild(i).Find("Cards");
                // Empty columns add nothing, so positions in EachLineLastCard do not line up with
                // columns when any column is empty. Each label must parse as an integer.
                if (cards.childCount > 1)
                {
                    string s = cards.GetChild(cards.childCount - 1).Find("Text").GetComponent<TextMeshProUGUI>().text;
                    CardManager.instance.EachLineLastCard.Add(int.Parse(s));
                }
            }

        }
    }
    /// <summary>
    /// On quit, the columns and score are saved before the game mode is recorded.
    /// </summary>
    public void OnApplicationQuit()
    {
        ///保存当前牌组信息
        SaveEveryLine();

        ///记录当前游戏状态
        SaveGameMode();
        Debug.Log("当前游戏模式" + Table.Instance().NowGameMode + "****" + GameSave.Instance().GetHowMangDropCount_4 + " --- " + GameSave.Instance().GetHowMangDropCount_5);
    }
    /// <summary>
    /// 记录是五行还是四行游戏
    /// </summary>
    public void SaveGameMode()
    {
        Debug.Log(Table.Instance().NowGameMode);
        GameSave.Instance().GetGameMode = Table.Instance().NowGameMode;
    }
    /// <summary>
    /// 保存进Save单例中
    /// </summary>
    public void SaveEveryLine()
    {
        // The current mode's save slot is cleared first, then refilled with the full list at the
        // end.
        GameSave.Instance().SetSave(new List<List<int>>(), Table.Instance().NowGameMode);
        List<List<int>> todata = new List<List<int>>();
        for (int i = 1; i < transform.childCount; ++i)
        {
            if (transform.GetChild(i).name != "xuxian")
            {
                //保存的子牌组
                List<int> reallistdata = new List<int>();
                //获取当前childcards转状体
                Transform cards = transform.GetChild(i).Find("Cards");
                //如果当前行child个数大于1（除过背景还有牌）
                if (cards.childCount > 1)
                {
                    // j starts at 1 to skip the background, so each list holds card values from
                    // bottom to top.
                    for (int j = 1; j < cards.childCount; j++)
                    {
                        //得到并保存每张牌
                        reallistdata.Add(int.Parse(cards.GetChild(j).Find("Text").GetComponent<TextMeshProUGUI>().text));
                    }


                    todata.Add(reallistdata);
                }
                else//没牌则保存空集合占位
                {
                    // Empty columns still get an empty list, which keeps list positions equal to
                    // column order.
                    List<int> listda = new List<int>();
                    todata.Add(reallistdata);
                }


            }
        }
        // The score goes to the slot for the current mode; other modes store nothing.
        switch (Table.Instance().NowGameMode)
        {
            case GameMode.FiveLine:
                GameSave.Instance().GetNowSorce_five = GetComponentInParent<UI_Game>().GetNow_Sorce;
                break;
            case GameMode.FourLine:
                GameSave.Instance().GetNowSorce_four = GetComponentInParent<UI_Game>().GetNow_Sorce;
                break;
        }
        GameSave.Instance().SetSave(todata, Table.Instance().NowGameMode);
    }
    /// <summary>
    /// 设置虚线位置
    /// </summary>
    public void XuXianPos()
    {
        Transform FX = transform.Find("xuxian").GetComponent<Transform>();

        float space = transform.GetComponentInChildren<Group>().space;
        Transform newLine = transform.GetComponentInChildren<Group>().transform.Find("BG").GetComponent<Transform>();
    }

    public void Is_GameOver()
    {
        // GoNext runs only when none of the MAXLine columns has exactly 9 children under Cards.
        bool is_juesheng = true;
        // Columns start at child 2, after the template and "xuxian".
        for (int i = 2; i < GameInf.MAXLine+2; i++)
        {
            //如果牌全占满，则检测别的line是否有牌（不含line中背景）
            if (transform.GetChild(i).Find("Cards").childCount == 9)
            {
                is_juesheng = false;
                break;
            }

        }
        if (is_juesheng)
            GetComponentInParent<UI_Game>().GoNext();
    }
    /// <summary>
    /// 判断当前牌面是否有牌
    /// </summary>
    /// <returns></returns>
    public bool Is_haveCardInGroud()
    {
        // Returns true as soon as any column from child 2 on holds a card besides its background.
        for (int i = 2; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).Find("Cards").childCount > 1)
            {
                return true;
            }
        }
        return false;
    }
}
