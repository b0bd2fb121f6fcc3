using Common;

namespace NewMission
{
    /// <summary>
    /// 史诗任务追踪
    /// </summary>
    public class EpicTracePanel : UIScene
    {
    }
}
