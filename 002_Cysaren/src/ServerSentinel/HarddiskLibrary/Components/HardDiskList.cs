using System.Collections.Generic;
using System.ServiceModel;
using Cysaren.DataModel.VDS;
using Cysaren.ServerSentinel.HarddiskLibrary.Components;
using Cysaren.ServerSentinel.HarddiskLibrary.VDS;
namespace Cysaren.ServerSentinel.HarddiskLibrary.Components
{
	public class HardDiskList : List<HardDiskInfo>
	{
		public void Add(HardDiskInfo pItem)
		{
			base.Add(pItem);
		}
	}
}
