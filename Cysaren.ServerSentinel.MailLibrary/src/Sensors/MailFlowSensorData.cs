/*
 * Records, for a mail flow sensor, whether an email arrived, as NHibernate-mapped sensor data that
 * also shows the flag in templates and list views.
 */
using NHibernate;
using NHibernate.Mapping.Attributes;

using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.TemplateEngine;
using Cysaren.DataModel;
using Cysaren.Utils;
using Cysaren.DataModel.ListView;

namespace Cysaren.ServerSentinel.MailLibrary.Sensors
{
	/// <summary>
	/// Union-subclass mapping keyed by its own id column.
	/// </summary>
	[KeyAttribute(1, Column = "MailFlowSensorData_Id")]
	[UnionSubclassAttribute(0, ExtendsType = typeof(NetworkSensorData))]
	public class MailFlowSensorData : NetworkSensorData
	{
        /// <summary>
        /// Also forms localization keys; the description key appends "_Description".
        /// </summary>
        private const string cPropertyMailReceived = "EmailArrived";
        /// <summary>
        /// Read-only only in property grids; virtual lets NHibernate proxy it.
        /// </summary>
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(typeof(MailFlowSensorData), cPropertyMailReceived, "SensorData")]
        [LocalizedDisplayName(typeof(MailFlowSensorData), cPropertyMailReceived)]
        [LocalizedDescription(typeof(MailFlowSensorData), cPropertyMailReceived + "_Description")]
        [ListViewDisplay(typeof(DefaultDefinition))]
        [PropertyAttribute(), System.ComponentModel.ReadOnly(true), System.ComponentModel.DefaultValue(false)]
        public virtual bool EmailArrived { get; set; }
	}
}
