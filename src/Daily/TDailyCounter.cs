namespace Daily
{
    /// <summary>
    /// 每日计数的种类
    /// </summary>
    public enum TDailyCounter
    {
        ResourceExchange,
    }
}
