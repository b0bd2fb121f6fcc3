/*
 * Connects a state machine to an object through callbacks. ObjectState binds to its host Object
 * when initialised and forwards enter, refresh and exit to the host's virtual hooks, passing its
 * own id and the latest argument. The argument is taken from the parent's enter parameter on
 * entry, or replaced on refresh. ObjectFSM.TryTransTo needs both the current state and the host to
 * allow a move; a move to the current id refreshes instead of re-entering.
 */
using System;
using UnityEngine;

namespace UniScene
{
    public class Object : Entity
    {
        public Object()
        { }

        /// <summary>
        /// Does nothing here; a subclass overrides it to react when the state with this id becomes
        /// active.
        /// </summary>
        public virtual void OnEnterState(uint id, System.Object arg)
        {

        }

        public virtual void OnRefreshState(uint id, System.Object arg)
        {

        }

        public virtual void OnExitState(uint id, System.Object arg)
        {

        }
    };

    public class ObjectState : EntityFState
    {
        public ObjectState(uint id) : base(id)
        { }

        protected override bool OnInit(System.Object param)
        {
            base.OnInit(param);

            // Initialisation fails unless param is an Object, since every hook below calls m_host.
            m_host = param as Object;

            if (m_host == null)
            {
                return false;
            }

            return true;
        }

        protected internal virtual void OnRefresh(System.Object arg)
        {
            // Stored before the hook runs so the host's refresh callback sees the new argument.
            m_arg = arg;

            this.OnRefresh();
        }

        protected override bool OnEnter()
        {
            m_arg = base.GetParent().GetEnterParam();

            return this.OnEnable();
        }

        protected override void OnExit()
        {
            this.OnDisable();

            // Cleared only after the exit hook, so the host's exit callback gets the same argument
            // as the last enter or refresh.
            m_arg = null;
        }

        protected override bool OnEnable()
        {
            m_host.OnEnterState(m_id, m_arg);

            return true;
        }

        protected override void OnDisable()
        {
            m_host.OnExitState(m_id, m_arg);
        }

        protected override void OnRefresh()
        {
            m_host.OnRefreshState(m_id, m_arg);
        }

        private Object m_host;

        private System.Object m_arg;
    };

    public class ObjectFSM : EntityFSM
    {
        public ObjectFSM(Object host)
            : base(host)
        {
        }

        public ObjectState GetCurrentState()
        {
            return m_currentState as ObjectState;
        }

        public override bool TryTransTo(uint id,
            System.Object arg = null)
        {
            ObjectState cur = this.GetCurrentState();

            if (!cur.IsTransAble(id))
            {
                return false;
            }

            if (m_host.IsTransAble(cur.GetId(), id))
            {
                // Moving to the current id does not exit and re-enter; only the refresh hook runs,
                // with the new arg.
                if (id == cur.GetId())
                {
                    cur.OnRefresh(arg);
                    return true;
                }

                return base.TransTo(id, arg);
            }

            return false;
        }
    };
}
