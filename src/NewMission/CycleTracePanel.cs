using Common;

namespace NewMission
{
    /// <summary>
    /// 循环任务追踪
    /// </summary>
    public class CycleTracePanel : UIScene
    {
    }
}
