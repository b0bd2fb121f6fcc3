using System;

/// <summary>
/// 游戏时间: 当前时间 (Unix 秒)
/// </summary>
public static class GameTime
{
    public static uint GetCurTime
    {
        get { return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }
}
