using System;
using Action = Cysaren.ServerSentinel.Core.Actions.Action;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
    /// <summary>
    /// Carries an action that was created for a condition.
    /// </summary>
    public class ActionCreationEventArgs : EventArgs
    {
        public Action Object { get; private set; }

        public ActionCreationEventArgs(Action pObject)
        {
            Object = pObject;
        }
    }
}
