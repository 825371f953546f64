/*
 * Declares an action stored through NHibernate as a joined subclass of Action, with its row keyed
 * on the Action_Id column. It does not override Execute, so running it uses the behaviour
 * inherited from Action. What it adds is a description text and an assistance dialog for editing
 * the action.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Cysaren.DataModel.actioncontrols;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using NHibernate.Criterion;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Actions
{
    /// <summary>
    /// Suppress further execution
    /// </summary>
    [SentinelObject(HelpUrl = "Actions_SuppressExecution.html", TestButtonEnabled = false)]
    [JoinedSubclass(0, ExtendsType = typeof(Action))]
    [Key(1, Column = "Action_Id")]
    public class ActionDontExecute : Action, IProvideAssistance
    {
        /// <summary>
        /// The text is read from the assembly's resources on every access, so it is never stored
        /// with the action.
        /// </summary>
        public override string ExecuteDescription
        {
            get
            {
                return Properties.Resources.ActionDontExecute_ExecuteDescription;
            }
        }

        /// <summary>
        ///	Shows the assistance form.
        /// </summary>
        /// <param name="pOwner">Owner</param>
        /// <returns></returns>
        public virtual DialogResult ShowAssistant(IWin32Window pOwner)
        {
            // The action passes itself to the dialog, and the using block disposes the dialog
            // after ShowDialog returns its result.
            using (var dlg = new AssistanceFormActionDontExecute())
            {
                return dlg.ShowDialog(pOwner, this);
            }
        }
    }
}
