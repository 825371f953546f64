using System.Collections.Generic;
using System.Windows.Forms;
using Cysaren.DataModel.Sensors.Snmp;

namespace Cysaren.DataModel.Snmp
{
    /// <summary>Asynchronous delegate to add data to node in  tree view.</summary>
    /// <param name="pNode">Node where data should be added</param>
    public delegate void ThreadingNodeDelegate(TreeNode pNode);

    /// <summary>Asynchronous delegate to change progress</summary>
    /// <param name="pResonse">List of responses from snmp get next.</param>
    public delegate void ThreadingWalkDelegate(IList<SnmpSensor_SnmpData> pResonse);
}
