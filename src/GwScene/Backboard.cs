namespace GwScene
{
    /// <summary>
    /// 本地角色的选择状态: 选中的目标与头像显示的目标
    /// </summary>
    public class Backboard
    {
        public ulong curSelectedCode;

        /// <summary>
        /// Shows the target on the main panel's target head.
        /// </summary>
        public void Write_DisplaySelected(Character target)
        {
            MainPanel.SetTargetHead(target);
        }

        public void Write_ObjectSelected(Character target)
        {
            curSelectedCode = target != null ? target.code : 0;
        }
    }
}
