using UnityEngine;

/// <summary>
/// 主界面: 聊天栏
/// </summary>
public class ChatPanel : MonoBehaviour
{
    public bool isOne = true;

    public void SetMainStyle(bool isOne)
    {
        this.isOne = isOne;
    }
}
