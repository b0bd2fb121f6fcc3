using UnityEngine;

/// <summary>
/// 主界面: 快捷使用道具
/// </summary>
public class ItemUse : MonoBehaviour
{
    public void Destroy()
    {
    }
}
