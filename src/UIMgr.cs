using UnityEngine;

/// <summary>
/// 界面管理: sits on the root canvas and opens the views of Resources/UI under it, one per name.
/// </summary>
public class UIMgr : MonoBehaviour
{
    private static UIMgr instance;

    public static UIMgr Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 指针在画布中的位置
    /// </summary>
    public Vector3 MousePosition
    {
        get { return Input.mousePosition * (GetComponent<RectTransform>().rect.width / Screen.width); }
    }

    public UIBase GetUI(string name)
    {
        return GetUI(name, false);
    }

    /// <summary>
    /// Returns the open view of that name, or opens it; toTop puts it in front of the others.
    /// </summary>
    public UIBase GetUI(string name, bool toTop)
    {
        Transform ui = transform.Find(name);
        if (ui == null)
        {
            GameObject go = Instantiate(Resources.Load<GameObject>("UI/" + name), transform);
            go.name = name;
            ui = go.transform;
        }
        if (toTop)
            ui.SetAsLastSibling();
        return ui.GetComponent<UIBase>();
    }

    public void CloseUI(string name)
    {
        Transform ui = transform.Find(name);
        if (ui != null)
            Destroy(ui.gameObject);
    }
}
