using UnityEngine;

/// <summary>
/// 界面基类: every view under the root canvas derives from it.
/// </summary>
public class UIBase : MonoBehaviour
{
}
