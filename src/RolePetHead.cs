using UnityEngine;

/// <summary>
/// 主界面: 宠物头像
/// </summary>
public class RolePetHead : MonoBehaviour
{
    public void Destroy()
    {
    }
}
