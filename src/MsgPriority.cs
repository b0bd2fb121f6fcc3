/// <summary>
/// 消息优先级
/// </summary>
public enum MsgPriority
{
    Low,
}
