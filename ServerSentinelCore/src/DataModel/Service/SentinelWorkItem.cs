/*
 * Wraps a named callback as a work item: DoWork runs the callback with a null argument unless the
 * item is terminated, and ToString returns the name.
 */
using System;
using Cysaren.Shell;

namespace Cysaren.DataModel.Service
{
    public class SentinelWorkItem : BasicWorkItem
    {
        private readonly string m_Name = string.Empty;
        private readonly Action<Object> m_Action;

        public String Name
        {
            get { return m_Name; }
        } 

        public SentinelWorkItem(Action<Object> pAction, String pName)
        {
            m_Action = pAction;
            m_Name = pName;
        }

        public override void DoWork()
        {
            // IsTerminated is inherited from BasicWorkItem, so once it is set, DoWork does
            // nothing.
            if(!IsTerminated)
            {
                m_Action.Invoke(null);
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
