/// <summary>
/// 主菜单功能
/// </summary>
public enum TMenuType
{
    HangUp,
}
