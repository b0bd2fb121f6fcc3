using UnityEngine;

/// <summary>
/// 主界面中央: 弹幕的父节点
/// </summary>
public class BarrageItemParentPanel : MonoBehaviour
{
}
