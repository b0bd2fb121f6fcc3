namespace Network
{
    /// <summary>
    /// 消息处理函数, 参数为收到的消息对象
    /// </summary>
    public delegate void NetMessageHandler(object msg);
}
