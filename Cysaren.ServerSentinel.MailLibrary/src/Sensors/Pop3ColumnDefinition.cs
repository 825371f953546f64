/*
 * Ties list view columns to Pop3SensorData: the base class names that data type, and the two
 * subclasses named in Pop3SensorData's ListViewDisplay attributes group rows by value, using
 * CountGroup or SizeLongGroup as the grouping type.
 */
using System;
using Cysaren.DataModel.ListView;

namespace Cysaren.ServerSentinel.MailLibrary.Sensors
{
    public class Pop3ColumnDefinition : BaseColumnDefinition
    {
        public override Type SensorDataType
        {
            get { return typeof(Pop3SensorData); }
        }
    }

    public class NumberOfMessagesTotalDefinition : Pop3ColumnDefinition
    {
        /// <summary>
        /// Of the two columns, only the message count one is set to take up the remaining free
        /// width.
        /// </summary>
        public override bool FillsFreeSpace
        {
            get { return true; }
        }

        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.ByValue; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(Cysaren.DataModel.CountGroup); }
        }

    }
    public class SizeMessagesTotalDefinition : Pop3ColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.ByValue; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(Cysaren.DataModel.SizeLongGroup); }
        }
    }
}
