/// <summary>
/// 消息类型: SystemPrompt 为提示文字, 其余为带按钮的消息框
/// </summary>
public enum MsgType
{
    SystemPrompt,
    SystemMsg,
    TeamInvite,
}
