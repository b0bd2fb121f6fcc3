using Common;
using UnityEngine;

/// <summary>
/// 客户端入口: 创建各管理器, 每帧分发, 销毁时全部释放
/// </summary>
public class GameMain : MonoBehaviour
{
    void Awake()
    {
        UIManager.Instance.Initialize();
        SceneViewPathInfoReader.Instance.Initialize();
    }

    void OnDestroy()
    {
        SceneViewPathInfoReader.DestroyInstance();
        UIManager.DestroyInstance();
    }
}
