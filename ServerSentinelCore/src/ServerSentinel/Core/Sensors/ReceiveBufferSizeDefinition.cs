/*
 * Defines a column on top of TcpColumnDefinition that reports Aspect as its list-view group option
 * and SizeIntegerGroup as the type used to group its values.
 */
using Cysaren.DataModel;
using Cysaren.DataModel.ListView;
using Cysaren.ServerSentinel.Core.Converter;

namespace Cysaren.ServerSentinel.Core.Sensors
{
	public class ReceiveBufferSizeDefinition : TcpColumnDefinition
	{
		/// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
		internal static string GetString(int pOffset, int pLength, int pKey, object pContext) { return string.Empty; }

		/// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
		internal static string Ⴓ(int pOffset, int pLength, int pKey, object pContext)
		{
			return string.Empty;
		}

		public override SensorListViewGroup GroupOptions
		{
			get { return SensorListViewGroup.Aspect; }
		}

		/// <summary>
		/// Returns a Type object rather than a grouping instance.
		/// </summary>
		public override System.Type GroupingDataType
		{
			get { return typeof (SizeIntegerGroup); }
		}

		/// <summary>
		/// Adds no setup beyond the base constructor.
		/// </summary>
		public ReceiveBufferSizeDefinition()
		{
		}
	}
}
