/*
 * Plain holder of three settable strings, with no logic or validation.
 */
using System.Windows.Forms;
using CommonTools;

using System.ComponentModel.Design;
using Cysaren.DataModel;

namespace Cysaren.DataModel.Sensors.Snmp.Controls
{
    public class TrapListViewItem
    {
        public string TrapSource{get;set;}
        public string TrapType { get; set; }
        /// <summary>
        /// Kept as a string, so its time format depends on whoever assigns it.
        /// </summary>
        public string LastTime { get; set; }
    }
}
