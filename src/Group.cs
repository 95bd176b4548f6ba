/*
 * Reparents card transforms under this object and restacks them downward from its top edge, less
 * half a card height, after each change.
 */
using UnityEngine;

/// <summary>
/// 父物体管理
/// </summary>
public class Group : MonoBehaviour {
    #region 数据声明
    [SerializeField] public float space;

    #endregion
    #region Unity回调
    private void Awake()
    {
    }

    // Use this for initialization
    void Start () {
        Order();
	}
	
	// Update is called once per frame
	void Update () {
	}
    #endregion
    #region 自定义方法
    public void Add(Transform new_tran)
    {
        new_tran.parent = this.transform;
        Order();
    }

    public void Exit(Transform movewhich,Transform goto_)
    {
        movewhich.parent = goto_;
        Order();
    }

    public void Hide(Transform name)
    {
        name.gameObject.SetActive(false);
        Order();
    }
    //整理牌
    public void Order()
    {
        //手牌展示，以中心点纵向排开
        Vector3 pos = (GetComponent<RectTransform>().rect.height / 2 - GetComponentInParent<UI_Game>().CardSize.y * 0.5f) * Vector3.up + transform.position;
        // Starts at index 1, so child 0 keeps its own position. Child i sits (i - 1) times space
        // below the first slot; with space 30 the cards sit at 0, 30 and 60 units down. Hidden
        // children still count, so they keep their slot.
        for (int i = 1; i < transform.childCount; i++)
        {
            transform.GetChild(i).position = pos + Vector3.down * space * (i - 1);
        }
    }
    #endregion
}
