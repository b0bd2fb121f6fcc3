using System;
using System.IO;

/// <summary>
/// 游戏文件路径定义
/// </summary>
public static class GameFilePathDef
{
    /// <summary>
    /// 小地图数据目录 (摄像机路径 SceneViewiTweenData.json / .xml 所在)
    /// </summary>
    public static string MinimapDirPath = Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "Minimap")).FullName;
}
