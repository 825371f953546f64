/*
 * Renders the sensor's template-engine properties as one HTML table row, and provides shared
 * helpers for its subclasses: a TCP reachability probe and rule lookups over the Rules list.
 * ToHtml and the rule checks both read the instance through reflection or the Rules list, so their
 * results follow the sensor's current configuration. The logger and status images are static, so
 * all sensors share them.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Sockets;
using System.Reflection;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Utils;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.TemplateEngine;
using log4net;
using NHibernate.Exceptions;
using NHibernate.Mapping.Attributes;
using Action = Cysaren.ServerSentinel.Core.Actions.Action;
using UserControl = System.Windows.Forms.UserControl;

#endregion

namespace Cysaren.ServerSentinel.Core.Sensors
{
    public partial class Sensor : ExecutionTask, IActivatable, ITimestamped, IDescriptive, IValidateSettings, IGroupSensor, INotifyPropertyChanged
    {
        #region Methods

        /// <summary>
        /// Goes over the public properties of the runtime type in alphabetical order of name. Each
        /// property that has a template-engine source, is marked always visible and formats to a
        /// non-empty string adds a display-name cell and a value cell. All of these cells go into a
        /// single &lt;tr&gt; element. A sensor with no qualifying property yields just
        /// "&lt;tr&gt;&lt;/tr&gt;".
        /// </summary>
        public virtual string ToHtml()
        {
            string myReturn = string.Empty;

            myReturn += "<tr>";

            foreach (PropertyInfo property in GetType().GetProperties().OrderBy(x => x.Name))
            {
                TemplateEngineSourceAttribute source = TemplateEngineSourceAttribute.FindTemplateEngineSourceAttribute(property);
                if (source == null)
                    continue;

                if (!VisibilityAttribute.CheckForVisibility(property, Visibility.Always))
                    continue;

                string value = TemplateEngineWrapper.GetFormattedValue(property, this).ToString();

                if (string.IsNullOrEmpty(value))
                    continue;

                string content = "<td style='text-align:center;'>" + ResourceHelper.GetDisplayName(property) + "</td>" + Environment.NewLine + "<td style='border:1px solid lightgray;padding:4px;'><span style='font-family:Courier New;font-size:10pt;'>" + value + "</span></td>";
                myReturn = myReturn + content + Environment.NewLine;
            }

            myReturn += "</tr>";

            return myReturn;
        }

        #endregion Methods

        /// <summary>
        /// Reports reachability by opening a real TCP connection to the host and port; the using
        /// block closes it again straight away. Only a SocketException is turned into false, so any
        /// other exception from Connect reaches the caller.
        /// </summary>
        protected static bool IsServiceAvailable(string pHostname, int pPort)
        {
            using (var tcpClient = new TcpClient())
            {
                try
                {
                    // Removes leading and trailing slashes and backslashes, so input such as
                    // "\\\\srv1\\" or "//srv1/" connects to "srv1".
                    pHostname = pHostname.Trim(new[]
                    {
                        '\\',
                        '/'
                    });

                    tcpClient.Connect(pHostname, pPort);

                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Is true when any active ConditionRelation in Rules names the property picked by the
        /// lambda. The match is an exact, case-sensitive comparison of PropertyName with the
        /// property's name. Inactive relations and other condition types are ignored.
        /// </summary>
        protected bool IsPropertyUsed<T>(Expression<Func<T, object>> pSelector)
        {
            return Rules.OfType<ConditionRelation>().Where(x => x.Active).Any(x => x.PropertyName.Equals(pSelector.GetPropertyInfoFromLambdaExpr().Name));
        }

        /// <summary>
        /// Is true when at least one active ConditionRelation has an associated action that is a T.
        /// </summary>
        private bool IsActionUsed<T>()
        {
            return Rules.OfType<ConditionRelation>().Where(x => x.Active).SelectMany(x => x.AssociatedActions).OfType<T>().Any();
        }

        /// <summary>
        /// Status images are loaded from the resources once per type and shared by every sensor
        /// instance.
        /// </summary>
        private static readonly Image cGreen = Properties.Resources.green;
        private static readonly Image cOrange = Properties.Resources.orange;
        private static readonly Image cRed = Properties.Resources.red;

        #region Logger instance

        /// <summary>
        /// The single logger for all Sensor partial files; the availability methods log their
        /// caught exceptions through it.
        /// </summary>
        internal static readonly ILog logger = LogManager.GetLogger(typeof (Sensor));

        #endregion
    }
}
