/*
 * Starts a process on a local or remote Windows host through WMI by calling Win32_Process.Create
 * with a command line built from the sensor and condition that triggered the action. NHibernate
 * stores the action as a joined subclass of ActionWmi, which supplies the host, credentials and
 * management path. The action is marked obsolete in favour of ActionExec. Execute runs the base
 * step, expands the command template and normalizes the host name, then opens a WmiSession and
 * creates the process.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Management;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using Cysaren.SensorLibrary.ActionControls;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Resources;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.Net;
using Cysaren.ServerSentinel.OSLibrary.Resources;

namespace Cysaren.ServerSentinel.OSLibrary.Actions
{
    [SentinelObject(Hide = true, HelpUrl = "execute_wmi.html")]
    [JoinedSubclass(ExtendsType = typeof(ActionWmi))]
    [NHibernate.Mapping.Attributes.Key(Column = "WmiAction_Id")]
    [SentinelSince(Version = "1.6.0.7")]
    [Obsolete("Use ActionExec instead.")]
    public class ActionWmiStartProcess : ActionWmi, IProvideInitialSetup, IProvideAssistance
    {
        private string m_CommandLine;

        [LocalizedDescription(typeof(ActionWmiStartProcess), "CommandLine_Description")]
        [Property(Length = 255)]
        [LocalizedDisplayName(typeof(ActionWmiStartProcess), "CommandLine")]
        public virtual string CommandLine
        {
            get { return m_CommandLine; }
            // Truncates to 255 characters so the value fits the 255-length column declared by the
            // Property attribute.
            set { m_CommandLine = value.Truncate(255); }
        }

        /// <summary>
        /// The Browsable attribute only hides this from the property grid; reads and writes pass
        /// straight through to ActionWmi.
        /// </summary>
        [Browsable(false)]
        public override string ManagementPath
        {
            get { return base.ManagementPath; }
            set { base.ManagementPath = value; }
        }

        public override string ExecuteDescription
        {
            get { return Properties.Resources.ActionWmiStartProcess_ExecuteDescription.FormatString(m_CommandLine, UncHost); }
        }

        public override ActionResult Execute(Sensor pSensor, Condition pActionCondition)
        {
            const string cClass = "Win32_Process";
            const string cNamespace = @"\root\cimv2";
            const string cMethod = "Create";
            const string cPropertyCommandLine = "CommandLine";

            base.Execute(pSensor, pActionCondition);
            // Placeholders in CommandLine are filled from the sensor, its data, the condition and
            // this action, giving the command that is actually run.
            var processToStart = TemplateEngineWrapper.AccessibleEvents(CommandLine, pSensor, pSensor.SensorData, pActionCondition, this);

            var host = UncHost;

            // WmiSession is given a bare machine name, so a UNC prefix is removed: \\srv01 becomes
            // srv01.
            if (host.StartsWith(@"\\", StringComparison.OrdinalIgnoreCase))
                host = host.Substring(2);

            // Only access-denied and missing-directory errors become a failed result; any other
            // exception from the session or the Create call propagates out of Execute.
            try
            {
                var scope = new WmiSession(host, Username, PasswordPlain, Domain);
                Win32_Process.Create(scope, processToStart, null, null);
            }
            catch (UnauthorizedAccessException e)
            {
                return ActionResult.Failed(e);
            }
            catch(DirectoryNotFoundException e)
            {
                return ActionResult.Failed(e);
            }

            // Success is reported as soon as Create returns without throwing.
            return ActionResult.Successful();
        }

        public virtual DialogResult ShowAssistant(IWin32Window pOwner)
        {
            // Shows a modal assistance dialog bound to this action; the form is disposed when
            // ShowDialog returns.
            using (var window = new AssistanceFormActionStartProcess())
                return window.ShowDialog(pOwner, this);
        }
    }
}
