/// <summary>
/// 服务器设置的键 (GS2U_GameSetting.m_key)
/// </summary>
public enum EGameSetting : ushort
{
    UISystem_One_Setting = 101,
}
