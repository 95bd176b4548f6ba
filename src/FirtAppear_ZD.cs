/*
 * A `UIBase` panel whose `Exit` button, looked up by child name in `Start`, closes the panel
 * through `UIMgr`. It passes the name that matches this object's own name; any other object name
 * makes the click do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirtAppear_ZD : UIBase {
    public Button Exit;//退出界面按钮
	// Use this for initialization
	void Start () {
        Exit = transform.Find("Exit").GetComponent<Button>();
        Exit.onClick.AddListener(CloseOnClick);
	}
	public void CloseOnClick()
    {
        if (transform.name == "UI_CX_")
        {
            UIMgr.Instance().CloseUI("UI_CX_");
        }
        else if (transform.name == "UI_Zd_")
        {
            UIMgr.Instance().CloseUI("UI_Zd_");
        }
        else if (transform.name == "UI_WNP")
        {
            UIMgr.Instance().CloseUI("UI_WNP");
        }
            
    }
}
