using UnityEngine;

/// <summary>
/// 主界面: 自己的头像
/// </summary>
public class RoleAttributePanel : MonoBehaviour
{
    public void Destroy()
    {
    }
}
