/*
 * Builds one list row for a monitored item: the first column shows the item's name, the second its
 * additional information, and the third its child items' names joined in order.
 */
using Cysaren.DataModel.VDS;
using Cysaren.ServerSentinel.HarddiskLibrary;
using System;
using System.Windows.Forms;

namespace Cysaren.DataModel.Editors
{
    sealed internal class VDSListviewItem : ListViewItem
    {
        public VDSListviewItem(VDSSensor_Observable pItem) : base(pItem.FriendlyName)
        {
            ObservableItem = pItem;
            this.SubItems.Add(pItem.AdditionalInformation);
            string sAbout = String.Empty;
            for(int i = 0; i < pItem.ChildObservables.Count; i++)
            {
                // Only names after the first get the separator before them, so children A, B and C
                // give A, separator, B, separator, C, and an item with no children leaves the
                // third column empty.
                if (i > 0)
                    sAbout += Cysaren.ServerSentinel.HarddiskLibrary.Sensors.HealthType.Ⴐ(null, 1, 938923021, 26);//no i18n; this is the separator
                sAbout += pItem.ChildObservables[i].FriendlyName;
            }
            this.SubItems.Add(sAbout);
        }

        public VDSSensor_Observable ObservableItem { set; get; }

    }
}
