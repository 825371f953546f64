/*
 * Keeps a list of HardDiskInfo entries whose Add passes each item straight to the base list.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Cysaren.DataModel.VDS;
using Cysaren.ServerSentinel.HarddiskLibrary.Components;
using Cysaren.ServerSentinel.HarddiskLibrary.VDS;
namespace Cysaren.ServerSentinel.HarddiskLibrary.Components
{
	public class HardDiskList : List<HardDiskInfo>
	{
		internal static string Ⴐ(System.Type p0, int p1, int p2) { return string.Empty; }
		/// <summary>
		/// This hides List.Add instead of overriding it, so calls through a
		/// List&lt;HardDiskInfo&gt; reference skip this method.
		/// </summary>
		public void Add(HardDiskInfo pItem)
		{
			base.Add(pItem);
		}
	}
}
