/// <summary>
/// 可跳转的界面
/// </summary>
public enum UIPanelName
{
    ResourceMakePanel,
}
