using Common;

/// <summary>
/// 邮件
/// </summary>
public class MailPanel : UIScene
{
}
