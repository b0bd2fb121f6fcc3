using GwScene;

/// <summary>
/// 主菜单: 功能按角色等级开放 (Database.MainMenu 的 openLevel)
/// </summary>
public static class MainMenuPanel
{
    /// <summary>
    /// Whether the player's level has reached the menu's open level; a menu without a row is always open.
    /// </summary>
    public static bool IsMenuActive(TMenuType type)
    {
        Database.MainMenu menu = Database.MainMenu.Get((int)type);
        return menu == null || LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.Level) >= menu.openLevel;
    }
}
