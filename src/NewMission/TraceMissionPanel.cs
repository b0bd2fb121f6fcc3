using Common;

namespace NewMission
{
    /// <summary>
    /// 任务追踪
    /// </summary>
    public class TraceMissionPanel : UIScene
    {
    }
}
