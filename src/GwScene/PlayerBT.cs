namespace GwScene
{
    /// <summary>
    /// 玩家行为树
    /// </summary>
    public class PlayerBT
    {
        /// <summary>
        /// 行为树的黑板: 自动战斗与战斗目标
        /// </summary>
        public class Blackboard
        {
            private readonly Character m_owner;

            private bool m_autoAttack;

            public Blackboard(Character owner)
            {
                m_owner = owner;
            }

            public bool autoAttack
            {
                get { return m_autoAttack; }
            }

            /// <summary>
            /// Starts auto attack (hang-up) and announces the change.
            /// </summary>
            public void Write_AutoAttack()
            {
                m_autoAttack = true;
                Game.Sig.scene.emit_HangUpModelChange(m_owner);
            }

            public void Erase_AutoAttack()
            {
                m_autoAttack = false;
                Game.Sig.scene.emit_HangUpModelChange(m_owner);
            }

            /// <summary>
            /// Drops the combat target.
            /// </summary>
            public void EraseCombat()
            {
                LPersistentData.backboard.Write_ObjectSelected(null);
            }
        }
    }
}
