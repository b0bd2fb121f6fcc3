namespace UniScene
{
    /// <summary>
    /// 状态机的宿主
    /// </summary>
    public class Entity
    {
        /// <summary>
        /// Whether the host allows the move from one state to another; any move by default.
        /// </summary>
        public virtual bool IsTransAble(uint fromId, uint toId)
        {
            return true;
        }
    }
}
