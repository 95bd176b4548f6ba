/*
 * Keeps a row of upcoming cards filled to GameInf.appearCardnum and slides them into place. Any
 * change to its children runs CreatNewCard, which adds copies of cardTemplet until the child count
 * minus one reaches appearCardnum. It then makes the last child MoveAble and all others New, and
 * starts a 0.3-second reposition. Update animates that reposition and also publishes the last
 * card's position to CardManager.lastcard_loc.
 */
using UnityEngine;

public class NewCardLineManager : MonoBehaviour
{

    public GameObject cardTemplet;
    public float offset;
    public int index_1;
    private int index;
    public float repositionTime;

    /// <summary>
    /// Guards CreatNewCard against nested calls, since adding children fires
    /// OnTransformChildrenChanged again.
    /// </summary>
    bool isCreating = false;

    public static NewCardLineManager instance;
    void Start()
    {

    }

    void Awake()
    {
        instance = this;
        cardTemplet.SetActive(false);
    }
    private void Update()
    {
        //调整牌间距使其可以动态适应
        if (repositionTime > 0)
        {
            // t = repositionTime / 0.3 falls from 1 to 0, so child i moves from slot max(i − 2, 0)
            // to slot i − 1. Child 3 slides from slot 1 to slot 2, and child 1 stays at slot 0.
            repositionTime -= Time.deltaTime;
            repositionTime = Mathf.Max(repositionTime, 0);

            //因为当前pivot为0.5所以创建时首个牌的坐标为Line坐标加上牌视口大小的一半
            float offsetZ = GetComponentInParent<UI_Game>().CardSize.x / 2 - GetComponent<RectTransform>().rect.size.x / 1.5f;
            Vector3 v = transform.position + Vector3.right * offsetZ;
            // The spare width is split over childCount − 1 gaps, scaled by 1.4 and capped at 1.4 ×
            // half a card. Width 600, card 100 and 6 children give 100, then 140, capped to 70.
            offset = (GetComponent<RectTransform>().rect.size.x - GetComponentInParent<UI_Game>().CardSize.x) / (transform.childCount - 1);
            offset = Mathf.Min(offset * 1.4f, GetComponentInParent<UI_Game>().CardSize.x / 2 * 1.4f);
            for (int i = 1; i < transform.childCount; i++)
            {
                int lastindex = i - 2;
                lastindex = Mathf.Max(lastindex, 0);
                transform.GetChild(i).transform.position = Vector3.Lerp(v + Vector3.right * offset * (i - 1), v + Vector3.right * offset * lastindex, repositionTime / 0.3f);

                if (i == transform.childCount - 1)
                {
                    CardManager.instance.lastcard_loc = transform.GetChild(i).transform.position;
                }

            }
        }

    }
    /// <summary>
    /// 回退时删除倒数第二个
    /// </summary>
    public void DestoryDaoShuDiErCardJB()
    {
        // Destroy takes effect at the end of the frame, and the resulting child change runs
        // CreatNewCard again through OnTransformChildrenChanged.
        Transform card = transform.GetChild(transform.childCount - 2);
        Destroy(card.gameObject);
        CreatNewCard();
    }
    private void OnTransformChildrenChanged()
    {   
        CreatNewCard();
    }
    /// <summary>
    /// 处理进入回退后child中牌的状态
    /// </summary>
    public void DealWithState()
    {
        int count = transform.childCount;
        for (int i = 0; i < count; i++)
        {
            if (i == count - 1)
            {
                transform.GetChild(i).GetComponent<CardUI>().MState = CardState.MoveAble;
            }
            else
            {
                transform.GetChild(i).GetComponent<CardUI>().MState = CardState.New;
            }
        }
    }
    
    /// <summary>
    /// 根据出现牌次数新建牌数
    /// </summary>
    public void CreatNewCard()
    {
        if (isCreating==false)
        {
            // Creation starts when appearCardnum ≥ childCount − 1. With appearCardnum 3 and 2
            // children, two copies are added, giving 4; an equal count adds none but still resets
            // states and restarts the reposition.
            if (GameInf.appearCardnum + 1 > (this.transform.childCount - 1))//意味着牌数小于出现牌次数时，且可操作牌数不为0
            {
                isCreating = true;
                while (GameInf.appearCardnum > this.transform.childCount - 1)
                {
                    cardTemplet.GetComponent<RectTransform>().sizeDelta = GetComponentInParent<UI_Game>().CardSize;
                    GameObject go = GameObject.Instantiate(cardTemplet, this.transform);
                    go.SetActive(true);
                    go.GetComponent<CardUI>().MState = CardState.New;

                }
                GiveLastCardJb();
                repositionTime = 0.3f;
                isCreating = false;
            }
        }
        // States are reassigned on every call, even when creation is skipped.
        DealWithState();
    }
    /// <summary>
    /// 授予最后一张牌监听
    /// </summary>
    public void GiveLastCardJb()
    {
        transform.GetChild(transform.childCount - 1).GetComponent<CardUI>().MState = CardState.MoveAble;
    }



}
