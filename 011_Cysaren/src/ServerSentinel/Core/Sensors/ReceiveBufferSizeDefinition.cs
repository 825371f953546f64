using Cysaren.DataModel;
using Cysaren.DataModel.ListView;
using Cysaren.ServerSentinel.Core.Converter;

namespace Cysaren.ServerSentinel.Core.Sensors
{
	public class ReceiveBufferSizeDefinition : TcpColumnDefinition
	{
		public override SensorListViewGroup GroupOptions
		{
			get { return SensorListViewGroup.Aspect; }
		}

		public override System.Type GroupingDataType
		{
			get { return typeof (SizeIntegerGroup); }
		}

		public ReceiveBufferSizeDefinition()
		{
		}
	}
}
