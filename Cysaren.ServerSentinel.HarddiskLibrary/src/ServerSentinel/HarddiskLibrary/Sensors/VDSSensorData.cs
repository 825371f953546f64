using System.ComponentModel;
using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.HarddiskLibrary.Sensors
{
	/// <summary>
	/// Klass för smartresultat.
	/// </summary>
	[UnionSubclass(0, ExtendsType = typeof(SensorData))]
	[Key(1, Column = "SensorData_Id")]
	public class VDSSensorData :
		SensorData
	{
		#region Properties
		/// <summary>
		/// Egenskapen Health för VDSDataModelHarddisk.
		/// </summary>
		[LocalizedDisplayName(typeof(VDSSensorData), cPropertyHealth)]
		[LocalizedDescription(typeof(VDSSensorData), cPropertyHealth)]
		[ImportantProperty]
		[ReadOnly(true)]
		[Property(TypeType = typeof(HealthType))]
		public virtual Cysaren.DataModel.VDS.COM.Enumerations.Health Health { get;set;}
		#endregion
		#region Members
		/// <summary>
		/// Egenskapsnamn för propertyn <see cref="Health"/>.
		/// </summary>
		public const string cPropertyHealth = @"Health";
		#endregion
	}
}
