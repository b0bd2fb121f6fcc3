using System.IO;
using UnityEngine;

public static class ResourcesUtils
{
    /// <summary>
    /// 资源是否存在 (path 不带扩展名, ext 如 ".prefab")
    /// </summary>
    public static bool ExistAsset(string path, string ext)
    {
        return File.Exists(Path.Combine(Resources.root, path + ext));
    }
}
