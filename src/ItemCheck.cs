using GwScene;

/// <summary>
/// 道具的职业检查
/// </summary>
public static class ItemCheck
{
    /// <summary>
    /// 本地玩家的职业
    /// </summary>
    public static int GetCareer
    {
        get { return LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.Career); }
    }

    /// <summary>
    /// 职业要求 0 表示所有职业
    /// </summary>
    public static bool CheckEquipCareer(int occupation)
    {
        return occupation == 0 || occupation == GetCareer;
    }
}
