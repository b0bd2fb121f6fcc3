using UnityEngine;

/// <summary>
/// 主界面右上的活动菜单: MenuOne 与 MenuTwo 中的按钮各打开一个界面
/// </summary>
public class ActivityPanel : MonoBehaviour
{
    void Awake()
    {
    }

    public void Destroy()
    {
    }
}
