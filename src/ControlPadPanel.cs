using GwScene;
using UnityEngine;

/// <summary>
/// 主界面: 技能盘
/// </summary>
public class ControlPadPanel : MonoBehaviour
{
    /// <summary>
    /// Starts the local player's auto attack (hang-up).
    /// </summary>
    public void BeginAutoAttack()
    {
        PlayerController controller = LPersistentData.localPlayer.actionCmdController as PlayerController;
        controller.blackboard.Write_AutoAttack();
    }

    public void Destroy()
    {
    }
}
