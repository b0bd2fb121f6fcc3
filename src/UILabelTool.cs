using GwScene;

public static class UILabelTool
{
    /// <summary>
    /// 货币 id: -2 为金币 (金币与绑定金币合计)
    /// </summary>
    public const int Gold = -2;

    /// <summary>
    /// Shows held/needed of the currency, red when short and green otherwise.
    /// </summary>
    public static void SetMaterial(UILabel label, int id, int num)
    {
        int held = 0;
        if (id == Gold)
        {
            held = LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.Gold) + LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.BindGold);
        }
        label.text = string.Format(held < num ? "[FF0000]{0}[-]/{1}" : "[00FF00]{0}[-]/{1}", held, num);
    }
}
