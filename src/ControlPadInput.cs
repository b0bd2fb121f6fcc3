using UnityEngine;

/// <summary>
/// 主界面: 移动摇杆
/// </summary>
public class ControlPadInput : MonoBehaviour
{
}
