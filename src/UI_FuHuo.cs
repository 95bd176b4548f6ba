using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 复活界面: its one button goes on to the results.
/// </summary>
public class UI_FuHuo : UIBase
{
    public Button Continue;

    public void StateInit(Action callback)
    {
        Continue.onClick.AddListener(delegate { callback(); });
    }
}
