/// <summary>
/// 界面资源类型: 决定精灵所在的图集
/// </summary>
public enum ResourceType
{
    Public,
    Item,
}
