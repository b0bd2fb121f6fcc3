using Common;

/// <summary>
/// 打造: 装备、道具、神器三个分页
/// </summary>
public class ResourceMakePanel : UIScene
{
    public static ResourceMakePanel Open()
    {
        ResourceMakePanel panel = UIManager.Instance.FindUISceneByType<ResourceMakePanel>();
        if (panel == null)
        {
            panel = UIManager.Instance.OpenScene<ResourceMakePanel>("UI/Panel/ResourceMake/ResourceMakePanel");
        }
        return panel;
    }
}
