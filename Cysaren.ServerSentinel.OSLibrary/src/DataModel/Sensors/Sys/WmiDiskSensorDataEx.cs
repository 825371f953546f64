/*
 * Column definitions that tell the list view how to group values of WmiDiskSensorData. A shared
 * base fixes the sensor data type, and each subclass picks ascending grouping by distinct values
 * plus a grouping type for kilobyte, megabyte or percentage values. The two percentage definitions
 * are attached to PercentageFree and PercentageUsed through ListViewDisplay attributes on
 * WmiDiskSensorData, so the list view reaches these classes from the data properties rather than
 * by direct calls.
 */
using System;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.OSLibrary.Sensors;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Sensors.Sys;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;

namespace Cysaren.DataModel.Sensors.Sys
{
    /// <summary>
    /// Base for every definition below; because it only fixes the sensor data type, subclasses need
    /// to override just the grouping members.
    /// </summary>
    public class WmiDiskColumnDefinition : BaseColumnDefinition
    {
        #region Properties
        //-----------------------------------------------------------------------------------------------------------

        public override Type SensorDataType
        {
            // Binds every derived column to WmiDiskSensorData, so changing this detaches all of
            // them from the disk data at once.
            get { return typeof(WmiDiskSensorData); }
        }
        #endregion

    }

    public class TotalKilobytesDefinition : WmiDiskColumnDefinition
    {
        #region Properties
        //-----------------------------------------------------------------------------------------------------------

        public override SensorListViewGroup GroupOptions
        {
            // Every definition in this file returns this same option, so columns differ in
            // grouping only through GroupingDataType.
            get { return SensorListViewGroup.DifferentValuesInAscendingOrder; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(KiloByteSizeDoubleGroup); }
        }
        #endregion

    }

    public class PercentageFreeDefinition : WmiDiskColumnDefinition
    {
        #region Properties
        //-----------------------------------------------------------------------------------------------------------

        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.DifferentValuesInAscendingOrder; }
        }

        public override Type GroupingDataType
        {
            // Groups PercentageFree values, which lie between 0 and 100 and fall to 0 when
            // SpaceTotal is 0; for example, SpaceTotal 200 and SpaceFree 50 give 25.
            get { return typeof(PercentageFloatGroup); }
        }
        #endregion

    }

    public class FreeMegabytesDefinition : WmiDiskColumnDefinition
    {
        #region Properties
        //-----------------------------------------------------------------------------------------------------------

        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.DifferentValuesInAscendingOrder; }
        }

        public override Type GroupingDataType
        {
            // Free and used megabyte columns share MegaByteSizeDoubleGroup, mirroring how the
            // kilobyte columns share their group type.
            get { return typeof(MegaByteSizeDoubleGroup); }
        }
        #endregion

    }

    public class FreeKilobytesWmiDefinition : WmiDiskColumnDefinition
    {
        #region Properties
        //-----------------------------------------------------------------------------------------------------------

        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.DifferentValuesInAscendingOrder; }
        }

        public override Type GroupingDataType
        {
            // Shares KiloByteSizeDoubleGroup with TotalKilobytesDefinition and
            // UsedKilobytesDefinition, so free, total and used kilobyte columns group on the same
            // scale.
            get { return typeof (KiloByteSizeDoubleGroup); }
        }
        #endregion

    }

    public class UsedKilobytesDefinition : WmiDiskColumnDefinition
    {
        #region Properties
        //-----------------------------------------------------------------------------------------------------------

        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.DifferentValuesInAscendingOrder; }
        }

        public override Type GroupingDataType
        {
            get { return typeof (KiloByteSizeDoubleGroup); }
        }
        #endregion

    }

    public class UsedMegabytesDefinition : WmiDiskColumnDefinition
    {
        #region Properties
        //-----------------------------------------------------------------------------------------------------------

        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.DifferentValuesInAscendingOrder; }
        }

        public override Type GroupingDataType
        {
            get { return typeof (MegaByteSizeDoubleGroup); }
        }
        #endregion

    }

    public class PercentageUsedDefinition : WmiDiskColumnDefinition
    {
        #region Properties
        //-----------------------------------------------------------------------------------------------------------

        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.DifferentValuesInAscendingOrder; }
        }

        public override Type GroupingDataType
        {
            // Groups PercentageUsed, computed as (SpaceTotal - SpaceFree) / SpaceTotal * 100; with
            // SpaceTotal 200 and SpaceFree 50 that is 75, and a zero total yields 0 instead of a
            // division by zero.
            get { return typeof (PercentageFloatGroup); }
        }
        #endregion

    }
}
