/// <summary>
/// 职业
/// </summary>
public static class PlayerCareer
{
    /// <summary>
    /// 职业头像的图片名
    /// </summary>
    public static string GetCareerHeadIcon(int career)
    {
        return "head_" + career;
    }
}
