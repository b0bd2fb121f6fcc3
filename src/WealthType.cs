/// <summary>
/// 货币
/// </summary>
public enum WealthType
{
    Gold,
    BindGold,
    Diamond,
    BindDiamond,
}
